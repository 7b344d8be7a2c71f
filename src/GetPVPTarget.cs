/*
 * Behavior-tree action that picks a living friend or enemy and stores it in sStoreTarget. It reads
 * the global "AllFriends" or "AllEnemies" list and keeps only entries whose AvatarProperties is
 * not dead; for friends it also adds the player when alive. It then draws a number from 0 to 99.
 * Below 50, it picks the candidate with the lowest hp. Otherwise it picks a uniformly random
 * candidate. With no candidates it stores null. sIsNoTarget is set from whether sStoreTarget ends
 * up null, and the task always succeeds.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Math = System.Math;
[TaskCategory("ShootGame/PVP")]
public class GetPVPTarget : Action
{
    /// <summary>
    /// Selects which global list is scanned in OnUpdate.
    /// </summary>
    public enum FLAG_TYPE
    {
        Friend,//友军
        Enemy,//敌军
    }
    public FLAG_TYPE Type;
    public SharedBool sIsNoTarget;
    public SharedGameObject sStoreTarget;
    public override void OnStart()
    {

    }
    public override TaskStatus OnUpdate()
    {
        List<GameObject> Targets = null;
        List<GameObject> temp = null;
        AvatarProperties av = null;
        switch (Type)
        {
            case FLAG_TYPE.Friend:
                Targets = GlobalVariables.Instance.GetVariable("AllFriends").GetValue() as List<GameObject>;
                temp = new List<GameObject>();
                // Entries without AvatarProperties are dropped along with dead ones.
                for (int i = 0, max = Targets.Count; i < max; i++)
                {
                    av = Targets[i].GetComponent<AvatarProperties>();
                    if (av != null && av.isDead == false)
                    {
                        temp.Add(Targets[i]);
                    }
                }
                // The player is not in the friends list, so it is added here when alive.
                if (!PlayerController.instance.properties.isDead)
                {
                    temp.Add(PlayerController.instance.gameObject);
                }
                Targets = temp;
                break;
            case FLAG_TYPE.Enemy:
                Targets = GlobalVariables.Instance.GetVariable("AllEnemies").GetValue() as List<GameObject>;
                temp = new List<GameObject>();
                for (int i = 0, max = Targets.Count; i < max; i++)
                {
                    av = Targets[i].GetComponent<AvatarProperties>();
                    if (av != null && av.isDead == false)
                    {
                        temp.Add(Targets[i]);
                    }
                }
                Targets = temp;
                break;
        }
        
        if(Targets!=null&&Targets.Count>0)
        {
            // Range(0, 100) on ints returns 0 to 99, so the two branches each have a 50 percent
            // chance.
            int Rand = UnityEngine.Random.Range(0, 100);
            if (Rand < 50)
            {//最低血量
                AvatarProperties Min = null;
                AvatarProperties av2 = null;
                for (int i = 0, max = Targets.Count; i < max; i++)
                {
                    av2 = Targets[i].GetComponent<AvatarProperties>();
                    if (Min == null)
                    {
                        Min = av2;
                    }
                    else
                    {
                        // Strict less-than keeps the first candidate on ties; hps of [30, 20, 20]
                        // pick the second entry.
                        if (av2.hp < Min.hp)
                        {
                            Min = av2;
                        }
                    }
                }
                if (Min && Min.isDead == false)
                {
                    sStoreTarget.Value = Min.gameObject;
                }
            }
            else
            {
                // An int Range excludes the upper bound, so Rand is always a valid index.
                Rand = UnityEngine.Random.Range(0, Targets.Count);
                GameObject To = Targets[Rand];
                av = To.GetComponent<AvatarProperties>();
                if (av && av.isDead == false)
                {
                    sStoreTarget.Value = To;
                }
            }
        }
        else
        {
            sStoreTarget.Value = null;
        }
        // If neither branch stores a value, sStoreTarget keeps its previous value, and sIsNoTarget
        // reflects that value.
        sIsNoTarget.Value = sStoreTarget.Value == null;
        
        return TaskStatus.Success;
    }
}
