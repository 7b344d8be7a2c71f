/*
 * Player avatar that adds cursor display settings and keeps the base Awake and Update behaviour.
 */
using UnityEngine;

public class PlayerProperties: AvatarProperties {
	public float cursorOffset = 5;
	public bool cursorRed;
	public bool hideAllCursor;
	public bool cursorShow = true;

	protected override void Awake()
	{
		base.Awake();
	}
	protected override void Update()
	{
		base.Update();

	}

}
