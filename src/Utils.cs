using UnityEngine;

/// <summary> Sound, parenting and pose helpers, and the more-apps images. </summary>
public static class Utils
{
	/// <summary>
	/// Plays clip from a new object at position (under parent when given); a one-shot removes itself
	/// when the clip ends. Destroying the returned source stops a loop.
	/// </summary>
	public static AudioSource PlaySoundAtPosition(AudioClip clip, Vector3 position, float volume = 1f, Transform parent = null, float range = 1f, bool loop = false)
	{
		GameObject go = new GameObject("Audio: " + (clip != null ? clip.name : "none"));
		go.transform.position = position;
		if (parent != null)
			go.transform.parent = parent;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.maxDistance = range;
		source.Play();
		if (!loop)
			Object.Destroy(go, clip != null ? clip.length : 0f);
		return source;
	}

	public static void SetParentToObject(GameObject child, Transform parent, bool worldPositionStays)
	{
		child.transform.SetParent(parent, worldPositionStays);
	}

	/// <summary> Gives dst and its children (matched by name) the world pose of src's hierarchy (ragdolls). </summary>
	public static void CopyTransformsRecurse(Transform src, GameObject dst)
	{
		Transform d = dst.transform;
		d.position = src.position;
		d.rotation = src.rotation;
		for (int i = 0; i < d.childCount; i++)
		{
			Transform child = d.GetChild(i);
			for (int j = 0; j < src.childCount; j++)
			{
				if (src.GetChild(j).name == child.name)
				{
					CopyTransformsRecurse(src.GetChild(j), child.gameObject);
					break;
				}
			}
		}
	}

	public static Texture2D GetTex2dIcon(int index)
	{
		return GSM.MoreAppsPage.Utils.GetTex2dIcon(index);
	}

	public static Texture2D GetBanner(int index)
	{
		return GSM.MoreAppsPage.Utils.GetBanner(index);
	}
}
