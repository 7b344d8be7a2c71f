using System;
using ShootGame.Datas.Texts;
using UnityEngine;

/// <summary>
/// The game's helpers: analytics (DataEye levels and events), rounding, the GameText table, the
/// attack button's trigger switch, the enemy count and the grenade's throw velocity.
/// </summary>
public static class GameUtils
{
	public static void DCLevels_begin(string levelId)
	{
		DCLevels.begin(levelId);
	}

	public static void DCLevels_complete(string levelId)
	{
		DCLevels.complete(levelId);
	}

	public static void DCLevels_fail(string levelId)
	{
		DCLevels.fail(levelId);
	}

	public static void DCEvent_OnEvent(string eventId, string value)
	{
		DCEvent.onEvent(eventId, value);
	}

	/// <summary> Rounded to the given number of decimals (halves away from zero): 2.345, 2 gives 2.35. </summary>
	public static float GetRoundFloat(float value, int decimals)
	{
		return (float)Math.Round(value, decimals, MidpointRounding.AwayFromZero);
	}

	/// <summary> Cut down to the given number of decimals: 0.6789, 2 gives 0.67. </summary>
	public static float GetRoundFloat2(float value, int decimals)
	{
		float p = Mathf.Pow(10, decimals);
		return Mathf.Floor(value * p + 0.0001f) / p;
	}

	/// <summary> Desc of the GameText row, or "" when the table has no such row. </summary>
	public static string GetGameTextByID(int id)
	{
		LoaderLib.Datas.Hash<GameText> texts = GameConstData.GetHashByName<GameText>(GameConstData.DATA_TYPE.GAME_TEXT);
		GameText text = texts == null ? null : texts.GetDataByID(id) as GameText;
		return text == null || text.Desc == null ? string.Empty : text.Desc;
	}

	public static void SetEventTriggerEnable(UIEventTrigger trigger, bool enable)
	{
		trigger.enabled = enable;
	}

	public static bool IsEventTriggerEnable(UIEventTrigger trigger)
	{
		return trigger.enabled;
	}

	/// <summary> Enemies alive in the scene. </summary>
	public static int GetEnemiesInScene()
	{
		int n = 0;
		foreach (EnemyController enemy in UnityEngine.Object.FindObjectsOfType<EnemyController>())
		{
			if (enemy.gameObject.activeInHierarchy && (enemy.properties == null || !enemy.properties.isDead))
				n++;
		}
		return n;
	}

	/// <summary>
	/// Start velocity that carries a body from start to target in lob seconds under gravity:
	/// v = (target - start - g t² / 2) / t.
	/// </summary>
	public static Vector3 GetTrajectoryVelocity(Vector3 start, Vector3 target, float lob, Vector3 gravity)
	{
		float t = Mathf.Max(lob, 0.01f);
		return (target - start - gravity * (0.5f * t * t)) / t;
	}

	/// <summary> The device camera's auto focus: nothing to switch here. </summary>
	public static void SetIsEnableAutoFocus(bool enable)
	{
	}
}
