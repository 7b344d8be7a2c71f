/*
 * Start and Update are empty, so this component does nothing at runtime.
 */
using UnityEngine;

public class PanzerManger : MonoBehaviour
{
	private void Start()
	{
	}
	private void Update()
	{
	}
}
