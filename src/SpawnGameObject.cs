/*
 * Resolves a self GameObject, defaulting to the tree's owner, and on each update looks up the
 * spawn pool named by sPoolName. The lookup yields null when no pool has that name, and the update
 * returns Success either way.
 */
using UnityEngine;
using PathologicalGames;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ShootGame/SpawnPool")]
public class SpawnGameObject : Action
{
    public SharedGameObject sSelfGameObject;
    public SharedString sPoolName;
    public SharedString sPrefabName;
    public SharedGameObject sStoreGameObject;

    GameObject selfGameObject;

    public override void OnStart()
    {
        if (sSelfGameObject.Value == null)
        {
            selfGameObject = Owner.gameObject;
        }
        else
        {
            selfGameObject = sSelfGameObject.Value;
        }
    }
    public override TaskStatus OnUpdate()
    {
        SpawnPool curPool = PoolManager.Pools.ContainsKey(sPoolName.Value) ? PoolManager.Pools[sPoolName.Value] : null;
        if (curPool != null)
        {

        }
        return TaskStatus.Success;
    }
}
