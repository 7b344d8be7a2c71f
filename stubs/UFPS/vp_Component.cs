// Stand-in for UFPS's vp_Component (outside library): the component base; its Root (the owner, by default the top of its hierarchy) can be set;
// SetState's named states change nothing here, as nothing reads them.
using UnityEngine;

public class vp_Component : MonoBehaviour
{
	private Transform m_Root;

	public Transform Root
	{
		get { return m_Root != null ? m_Root : transform.root; }
		set { m_Root = value; }
	}

	public void SetState(string state, bool enabled = true)
	{
	}
}
