// Stand-in for UFPS's vp_Component (outside library): the component base; SetState's named states change nothing here, as nothing reads them.
using UnityEngine;

public class vp_Component : MonoBehaviour
{
	public Transform Root
	{
		get { return transform.root; }
	}

	public void SetState(string state, bool enabled = true)
	{
	}
}
