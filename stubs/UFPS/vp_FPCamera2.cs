// Stand-in for the game's modified UFPS camera vp_FPCamera2 with its player event handler and activity (outside library): keeps the shakes the game starts.
using UnityEngine;

public class vp_Activity<V>
{
	public V Argument;
	public float AutoDuration;
	public System.Action StartCallbacks;

	private bool m_Active;
	private float m_StartTime;

	// Active until AutoDuration seconds have passed (0: until started again).
	public bool Active
	{
		get { return m_Active && (AutoDuration <= 0f || Time.time < m_StartTime + AutoDuration); }
	}

	public bool TryStart(V argument)
	{
		Argument = argument;
		m_Active = true;
		m_StartTime = Time.time;
		if (StartCallbacks != null)
		{
			StartCallbacks();
		}
		return true;
	}
}

public class vp_FPPlayerEventHandler
{
	internal vp_FPCamera2 m_Camera;
	public vp_Activity<Vector3> CameraEarthQuake = new vp_Activity<Vector3>();
}

public class vp_FPCamera2 : vp_Component
{
	private vp_FPPlayerEventHandler m_Player;
	private Vector3 m_PositionSpring2Force;

	public vp_FPPlayerEventHandler Player
	{
		get
		{
			// A camera copied by Instantiate makes its own.
			if (m_Player == null || m_Player.m_Camera != this)
			{
				m_Player = new vp_FPPlayerEventHandler { m_Camera = this };
				// As the UFPS camera does: the quake lasts as many seconds as its argument's z.
				m_Player.CameraEarthQuake.StartCallbacks = () => m_Player.CameraEarthQuake.AutoDuration = m_Player.CameraEarthQuake.Argument.z;
			}
			return m_Player;
		}
	}

	public void AddForce2(Vector3 force)
	{
		m_PositionSpring2Force += force;
	}
}
