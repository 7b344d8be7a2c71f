/*
 * Behavior tree actions that read or write fields of an AvatarProperties component. Most look it
 * up on the tree owner in OnStart; IsDead uses sTarget or the default object from
 * GetDefaultGameObject. The getters and the setter succeed even when the component is missing,
 * leaving their variables unchanged, while IsDead fails in that case.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ShootGame/AvatarProp")]
public class GetAvatarBodyPart : Action
{
    public SharedGameObject sStoreGameObject;
    public SharedString sPartName;
    private AvatarProperties properties;
    public override void OnStart()
    {
        properties = Owner.GetComponent<AvatarProperties>();
    }

    public override TaskStatus OnUpdate()
    {
        if(properties)
        {
            // The part is stored as returned, so an unknown name can leave the variable null.
            sStoreGameObject.Value = properties.GetPartByName(sPartName.Value);
        }
        return TaskStatus.Success;
    }
}

[TaskCategory("ShootGame/AvatarProp")]
public class GetAvatarHP : Action
{
    public SharedFloat sMaxHp;
    public SharedFloat sHP;
    private AvatarProperties properties;
    public override void OnStart()
    {
        properties = Owner.GetComponent<AvatarProperties>();
    }

    public override TaskStatus OnUpdate()
    {
        if (properties)
        {
            sMaxHp.Value = properties.maxHp;
            sHP.Value = properties.hp;
        }

        return TaskStatus.Success;
    }
}

[TaskCategory("ShootGame/AvatarProp")]
public class GetAvatarID : Action
{
    public SharedInt sStoreID;
    private AvatarProperties properties;
    public override void OnStart()
    {
        properties = Owner.GetComponent<AvatarProperties>();
    }

    public override TaskStatus OnUpdate()
    {
        if (properties)
        {
            sStoreID.Value = properties.ID;
        }

        return TaskStatus.Success;
    }
}

[TaskCategory("ShootGame/AvatarProp")]
public class IsDead : Action
{
    public SharedGameObject sTarget;
    public SharedBool sIsDead;
    private GameObject Target;
    private AvatarProperties properties;

    public override void OnStart()
    {
        Target = GetDefaultGameObject(sTarget.Value);
        properties = Target.GetComponent<AvatarProperties>();
    }

    public override TaskStatus OnUpdate()
    {
        if (properties)
        {
            // Succeeds when the live state matches sIsDead, so sIsDead false tests for alive:
            // isDead false gives Success, isDead true gives Failure.
            return sIsDead.Value == properties.isDead ? TaskStatus.Success : TaskStatus.Failure;
        }
        return TaskStatus.Failure;
    }
}

[TaskCategory("ShootGame/AvatarProp")]
public class SetIsNoHurt : Action
{
    public SharedBool sIsNoHurt;
    private AvatarProperties properties;
    public override void OnStart()
    {
        properties = Owner.GetComponent<AvatarProperties>();
    }

    public override TaskStatus OnUpdate()
    {
        if (properties)
        {
            // Written on every update; the flag keeps the last written value after the task ends.
            properties.isNoHurt = sIsNoHurt.Value;
        }

        return TaskStatus.Success;
      
    }
}
