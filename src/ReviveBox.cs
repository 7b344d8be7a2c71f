/*
 * Component that waits Timer seconds and then sends a "ReviveMe" event with its target, flag and
 * id to the wave manager's behavior tree before destroying its own GameObject.
 */
using UnityEngine;

public class ReviveBox : MonoBehaviour
{
    public GameObject ReviveTarget;
    public int Id;
    public float Timer;
    public int flag;
    void Start()
    {
        // The timer starts in Start, so Timer must be set right after AddComponent, as
        // CreateReviveBox does.
        TimerUtil.In(Timer, OnTimerComplete);
    }
    void OnTimerComplete()
    {
        // The arguments go in the order target, flag, id.
        WaveManager.instance.m_tree.SendEvent<object, object, object>("ReviveMe", ReviveTarget, flag, Id);
        Destroy(gameObject);
    }
}
