// Stand-in for NGUI's UIButtonColor and UIButton (outside library, replacement written from their callers): a tap runs onClick; state sets the colour.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Disabled,
	}

	public GameObject tweenTarget;
	public Color disabledColor = Color.grey;

	protected State mState = State.Normal;
	protected Color mDefaultColor = Color.white;
	protected UIWidget mWidget;
	protected bool mInitDone;

	public State state { get { return mState; } set { SetState(value, false); } }

	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			if (mState != State.Disabled && mWidget != null) mWidget.color = value;
		}
	}

	// The colour and sprite come from the widget on tweenTarget (this object by default), found on first use.
	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = NGUITools.FindOn<UIWidget>(tweenTarget);
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		mState = state;
		if (mWidget != null) mWidget.color = state == State.Disabled ? disabledColor : mDefaultColor;
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	UISprite mSprite;
	bool mColliderEnabled = true;

	// NGUI reads the collider here; the stand-in keeps that switch as a flag.
	public bool isEnabled
	{
		get { return enabled && mColliderEnabled; }
		set
		{
			if (isEnabled == value) return;
			mColliderEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get
		{
			if (!mInitDone) OnInit();
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mSprite != null) mSprite.spriteName = value;
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null && mSprite.spriteName != null) mNormalSprite = mSprite.spriteName;
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (mSprite != null && !string.IsNullOrEmpty(mNormalSprite)) mSprite.spriteName = mNormalSprite;
	}

	void OnEnable()
	{
		if (mInitDone) SetState(isEnabled ? State.Normal : State.Disabled, true);
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = null;
		}
	}
}
