// Stand-in for UFPS's vp_Component (outside library): the component base with named states that SetState switches.
using System.Collections.Generic;
using UnityEngine;

public class vp_Component : MonoBehaviour
{
	private readonly List<string> m_EnabledStates = new List<string>();

	public Transform Root
	{
		get { return transform.root; }
	}

	public void SetState(string state, bool enabled = true)
	{
		m_EnabledStates.Remove(state);
		if (enabled)
		{
			m_EnabledStates.Add(state);
		}
	}

	public bool StateEnabled(string state)
	{
		return m_EnabledStates.Contains(state);
	}
}
