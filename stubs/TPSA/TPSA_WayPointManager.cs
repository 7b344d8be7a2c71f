// Stand-in for the TPSA_WayPointManager component (outside code of unknown origin): holds a spawn point's way points.
using System.Collections.Generic;
using UnityEngine;

public class TPSA_WayPointManager : MonoBehaviour
{
	public List<Transform> WayPoints = new List<Transform>();
}
