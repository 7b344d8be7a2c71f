// Stand-in for Unity's Animator: keeps the parameters the game sets and reads; no states are played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, float> parameters = new Dictionary<string, float>();

		public bool isInitialized { get { return isActiveAndEnabled; } }

		public void SetBool(string name, bool value) { parameters[name] = value ? 1f : 0f; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { return GetFloat(name) != 0f; }
		public int GetInteger(string name) { return (int)GetFloat(name); }
		public float GetFloat(string name)
		{
			float v;
			return parameters.TryGetValue(name, out v) ? v : 0f;
		}

		// No state machine runs: every layer sits in an untagged state at its start.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

		// Unity hashes names with CRC-32.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}
	}

	public struct AnimatorStateInfo
	{
		public int tagHash { get; internal set; }
		public float normalizedTime { get; internal set; }
	}
}
