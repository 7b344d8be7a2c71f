/*
 * Adds hit and death feedback for one DamageController: delayed hit sounds, death sounds chosen by
 * enemy type, an edge check that calls MainUI's OnHumRight or OnHumLeft, and global behavior
 * variables for body shots and a death counter. The DamageConfig hit handler, the death handler
 * and the per-frame check do nothing when isEnabled is false, which the controller sets from
 * UseUIEffect.
 */
using System;
using UnityEngine;

/// <summary>
/// dmgctrl part1
/// </summary>
public class DmgCtrl_Part1
{
    private DamageController _ctrl;

    private AvatarController thisnuber;

    public bool isEnabled = true;

    public DmgCtrl_Part1(DamageController ctrl)
	{
        _ctrl = ctrl;

        // Read once at construction, so the controller's avatarCtrl must already be assigned.
        thisnuber = ctrl.avatarCtrl;
    }

    public void ReciveDamage(vp_DamageInfo dmg)
    {

    }

    public void ReciveDamage(DamageConfig dmg)
    {

        if (!this.isEnabled)
        {
            return;
        }

        //db  死后击中 调用攻击击中
        if (_ctrl.properties && _ctrl.properties.isDead)
        {
            BehaviorDesigner.Runtime.GlobalVariables.Instance.SetVariableValue("IsBodyShotShow", true);
        }

        if (this.thisnuber != null)
        {
            bool flag = false;
            if (this.thisnuber is EnemyController)
            {
                EnemyController controller = (EnemyController)this.thisnuber;
                // Enemies play OnSound unless their enemyType is one of three listed values, and
                // friends always do. Otherwise OnSound2 plays only when the hit has no Sender.
                flag = ((controller.enemyType != 0xc9) && (controller.enemyType != 100)) && (controller.enemyType != 0x66);
            }
            else if (this.thisnuber is FriendController)
            {
                flag = true;
            }
            if (flag)
            {
                // Invoke calls the controller's private method by name after 0.15 s.
                _ctrl.Invoke("OnSound", 0.15f);
            }
            else if (dmg.Sender == null)
            {
                _ctrl.Invoke("OnSound2", 0.15f);
            }
        }
    }

    public void Update()
    {
        Vector3 zero = Vector3.zero;

        if (MainUI._instance.isInit && this.isEnabled)
        {
            // X position relative to the screen centre; beyond half the width means off screen.
            // With width 1920, screen x 2000 gives 1040 > 960, so OnHumRight fires every frame
            // while the avatar stays there.
            zero.x = (GameSystem.instance.CurrentCamera.CameraBase.WorldToScreenPoint(_ctrl.gameObject.transform.position).x - (Screen.width / 2));
            if (zero.x > (Screen.width / 2))
            {
                MainUI._instance.OnHumRight();
            }
            else if (zero.x < -(Screen.width / 2))
            {
                MainUI._instance.OnHumLeft();
            }
        }
    }

    public void DeadMe()
    {
        if (!this.isEnabled)
        {
            return;
        }

        if (this.thisnuber != null)
        {

            if (this.thisnuber is EnemyController)
            {
                EnemyController enemyController = (EnemyController)this.thisnuber;
                // Four enemyType values play a death sound at the player's position; other types
                // play none.
                switch (enemyController.enemyType)
                {
                    case 0x10:
                        {
                            int index = UnityEngine.Random.Range(46, 49);
                            Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[index], PlayerController.instance.gameObject.transform.position, 1f, PlayerController.instance.gameObject.transform, 1f);
                            break;
                        }
                    case 0x11:
                        Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[0x31], PlayerController.instance.gameObject.transform.position, 1f, PlayerController.instance.gameObject.transform, 1f);
                        break;

                    case 0x12:
                        {
                            int num2 = UnityEngine.Random.Range(50, 0x35);
                            Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[num2], PlayerController.instance.gameObject.transform.position, 1f, PlayerController.instance.gameObject.transform, 1f);
                            break;
                        }
                    case 0x13:
                        Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[0x35], PlayerController.instance.gameObject.transform.position, 1f, PlayerController.instance.gameObject.transform, 1f);
                        break;
                }
            }
        }

        // The global death counter goes up by one per death, and only while this helper is
        // enabled.
        int curVal = (int)BehaviorDesigner.Runtime.GlobalVariables.Instance.GetVariable("DoubleHitCount").GetValue() + 1;
        BehaviorDesigner.Runtime.GlobalVariables.Instance.SetVariableValue("DoubleHitCount", curVal);
    }
}
