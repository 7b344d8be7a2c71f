using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using LoaderLib.Datas;
using ShootGame.Datas.Wave;
using UnityEngine;

/// <summary>
/// The battle's wave director. Its tree (m_tree) spawns the waves; this component holds the scene's spawn
/// points and cover spots, sets the battle's global variables anew, counts the level time down
/// (WaveRemainTime) and ends the battle on the tree's "GameOver" event, when the time runs out or when
/// the player gives up after dying. The result is the global IsGameResult.
/// </summary>
public class WaveManager : MonoBehaviour
{
	public static WaveManager instance;

	[HideInInspector]
	public BehaviorTree m_tree;

	public int GameWorldRotationY;
	/// <summary> How far the aim may turn: left (x), down (y), right (z) and up (w), in degrees. </summary>
	public Vector4 ViewRange = new Vector4(60f, 30f, 60f, 30f);

	public List<GameObject> Team1Cubs = new List<GameObject>();
	public GameObject MaxCubPos;
	public GameObject MinCubPos;
	public List<Transform> PlayerSpawnPointsNear = new List<Transform>();
	public List<Transform> EnemySpawnPointsFar = new List<Transform>();
	public List<Transform> EnemySpawnPointsNear = new List<Transform>();
	public List<Transform> EnemySpawnPointsCloser = new List<Transform>();
	public List<Transform> EnemySpawnPointsOther = new List<Transform>();
	public List<Transform> EnemySpawnPointsPlane = new List<Transform>();

	private bool playerDeadSeen;
	/// <summary> Level time in seconds, set at Awake from the level's CheckPoint row (else 180). </summary>
	private float waveTime;

	public bool IsGameOver
	{
		get { return GetGlobal<bool>("IsGameOver"); }
	}

	void Awake()
	{
		instance = this;
		m_tree = GetComponent<BehaviorTree>();
		if (m_tree == null)
		{
			m_tree = gameObject.AddComponent<BehaviorTree>();
		}
		m_tree.RegisterEvent("GameOver", OnGameOver);
		if (waveTime <= 0f)
		{
			Checkpoint row = GameConst.FromUI && !GameConst.IsPvP ? Hash<Checkpoint>.LoadFromCache("CheckPoint").GetDataByID(SaveLoad.isBoss ? 97 + GameConst.showWaveIndex - (GameConst.showWaveIndex > 4 ? 1 : 0) : ButtonClick.Level_G) as Checkpoint : null;
			waveTime = row != null && row.time > 0 ? row.time : 180f;
		}
		// The battle's globals start anew, as the tree asset's global list declares them.
		GlobalVariables g = GlobalVariables.Instance;
		foreach (string name in new string[] { "IsGameOver", "IsGameResult", "IsGameTimerPause", "IsPlayerMoveToCover", "WaveBattleStart", "IsWaveTimeReset", "IsHeadShotShow", "IsBodyShotShow" })
		{
			g.SetVariableValue(name, false);
		}
		g.SetVariableValue("IsWaveCanSpawn", true);
		g.SetVariableValue("WaveRemainTime", waveTime);
		g.SetVariableValue("FPWeaponTimer", 15f);
		g.SetVariableValue("PlayerCoverIndex", 0);
		g.SetVariableValue("DoubleHitCount", 0);
		g.SetVariableValue("GameWorldRotationY", GameWorldRotationY);
		g.SetVariableValue("ViewRange", ViewRange);
		g.SetVariableValue("AllFriends", new List<GameObject>());
		g.SetVariableValue("AllEnemies", new List<GameObject>());
		foreach (string name in new string[] { "CurrentHeavyWeapon", "MaxCubPosGM", "MinCubPosGM" })
		{
			if (g.GetVariable(name) == null)
			{
				g.SetVariable(name, new SharedGameObject());
			}
			g.SetVariableValue(name, null);
		}
	}

	void Start()
	{
		m_tree.SetVariableValueSafe("SpawnPointsFar", EnemySpawnPointsFar);
		m_tree.SetVariableValueSafe("SpawnPointsNear", EnemySpawnPointsNear);
		m_tree.SetVariableValueSafe("SpawnPointsClose", EnemySpawnPointsCloser);
		m_tree.SetVariableValueSafe("SpawnPointsOther", EnemySpawnPointsOther);
		m_tree.SetVariableValueSafe("SpawnPointsPlane", EnemySpawnPointsPlane);
	}

	void Update()
	{
		if (IsGameOver || GameSystem.instance == null || !GameSystem.instance.IsAllInitOK)
		{
			return;
		}
		GlobalVariables g = GlobalVariables.Instance;
		g.SetVariableValue("WaveBattleStart", true);
		if (GetGlobal<bool>("IsWaveTimeReset"))
		{
			g.SetVariableValue("IsWaveTimeReset", false);
			g.SetVariableValue("WaveRemainTime", waveTime);
		}
		if (!GetGlobal<bool>("IsGameTimerPause"))
		{
			float left = Mathf.Max(0f, GetGlobal<float>("WaveRemainTime") - Time.deltaTime);
			g.SetVariableValue("WaveRemainTime", left);
			if (left <= 0f && !TimeUtil.Paused)
			{
				// Out of time: a PvP round goes to the side with more kills, a level is lost.
				EndBattle(GameConst.IsPvP && PlayerPVPData.PlayerNumber > PlayerPVPData.EnemyNumber);
				return;
			}
		}
		CheckPlayerDeath();
	}

	/// <summary>
	/// A dead player is offered the revive page once (the tree event "PlayerWaitDead"); declining it
	/// (UnReviveMe sets IsReviveType 2) loses the level.
	/// </summary>
	private void CheckPlayerDeath()
	{
		PlayerController player = PlayerController.instance;
		if (player == null || !player.IsInit || !player.IsDead)
		{
			playerDeadSeen = false;
			return;
		}
		if (!playerDeadSeen)
		{
			playerDeadSeen = true;
			player.m_tree.SendEvent("PlayerWaitDead");
		}
		SharedVariable revive = player.m_tree.GetVariable("IsReviveType");
		if (revive != null && (int)revive.GetValue() == 2 && !GameConst.IsPvP)
		{
			EndBattle(false);
		}
	}

	private void EndBattle(bool win)
	{
		GlobalVariables.Instance.SetVariableValue("IsGameResult", win);
		m_tree.SendEvent("GameOver");
	}

	private void OnGameOver()
	{
		if (IsGameOver)
		{
			return;
		}
		GlobalVariables.Instance.SetVariableValue("IsGameOver", true);
		PlayerController player = PlayerController.instance;
		if (player != null)
		{
			player.m_tree.SetVariableValueSafe("IsGameOver", true);
			player.AttackReleaseHandler();
			if (GetGlobal<bool>("IsGameResult"))
			{
				player.GetComponent<Animator>().SetBool("IsWinner", true);
			}
		}
	}

	private static T GetGlobal<T>(string name)
	{
		SharedVariable v = GlobalVariables.Instance.GetVariable(name);
		return v != null && v.GetValue() is T ? (T)v.GetValue() : default(T);
	}
}
