/*
 * Game-wide constants and mutable static state. Tag names and layer indices are used when spawning
 * enemy objects. Flags, the current map and wave indices, and EventDelegate lists are filled and
 * fired by code elsewhere. Static fields keep their values for the whole run, so writes made in
 * one scene are seen by the next.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class GameTagMask
{
    public const string LocalPlayer = "LocalPlayer";
    public const string Enemy = "Enemy";
    public const string Friend = "Friend";

}

public sealed class GameLayerMask
{
    /// <summary>
    /// These are layer indices for GameObject.layer, not bit masks; a physics query needs 1
    /// &lt;&lt; value.
    /// </summary>
    public const int Enemy = 25;
    public const int LocalPlayer = 30;
}

public static class GameConst
{
    public static bool FromUI = false;
    public static string LoginScreenName = "UI";

    public static bool playerIsMale = false;

    //摄像机视角处理
    public static bool IsActionCameraInAction = false;

    public static bool IsPvP = false;

    /// <summary>
    /// -1 means no map or wave has been set yet; BuffParticles reads both values to choose a halo
    /// prefab.
    /// </summary>
    public static int showMapIndex = -1;
    public static int showWaveIndex = -1;
    public static int enterWaveNum = 0;
    public static List<EventDelegate> SpawnEnemyActions = new List<EventDelegate>();
    public static List<EventDelegate> SpawnEventObjActions = new List<EventDelegate>();
    public static List<EventDelegate> EnemyDownActions = new List<EventDelegate>();

    //暂停处理
    public static List<EventDelegate> IsPauseGuide = new List<EventDelegate>();

    //弹药事件
    public static List<EventDelegate> CapacityEnd = new List<EventDelegate>();
}
