// Stand-in for NGUI's UIEventTrigger and UIPlaySound (outside library, replacement written from their callers).
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onDragOut = new List<EventDelegate>();

	// Messages the UI camera sends; a disabled trigger stands for one whose collider is off.
	void OnPress(bool pressed)
	{
		Run(pressed ? onPress : onRelease);
	}

	void OnDragOut()
	{
		Run(onDragOut);
	}

	void Run(List<EventDelegate> list)
	{
		if (current != null || !enabled) return;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = null;
		}
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	[Range(0f, 1f)] public float volume = 1f;

	public void Play()
	{
		if (audioClip == null || !enabled) return;
		AudioSource source = NGUITools.FindOn<AudioSource>(gameObject);
		if (source == null) source = gameObject.AddComponent<AudioSource>();
		source.clip = audioClip;
		source.volume = volume;
		source.Play();
	}
}
