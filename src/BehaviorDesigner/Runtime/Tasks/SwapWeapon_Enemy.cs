/*
 * Changes weapon through the tree's WeaponCtrl_Enemy. A nonzero sToId is selected directly, the
 * previous id is recorded and sToId is reset to 0 so it applies once. Otherwise the task toggles
 * between weapons 1 and 2, preferring a recorded old id and then clearing it.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("ShootGame/Enemy")]
	public class SwapWeapon_Enemy : Action 
	{
		public SharedInt sWeaponId;
		public SharedInt sOldWeaponId;
		public SharedInt sToId;
		
		private WeaponCtrl_Enemy weaponCtrl;

		public override void OnStart()
		{
			base.OnStart();
			
			weaponCtrl = base.Owner.FindTask<WeaponCtrl_Enemy>();
		}
		
		public override TaskStatus OnUpdate()
		{
			var ToId = (int)sToId.GetValue();
			
			//Select weapon directly
			if (ToId != 0)
			{
				sOldWeaponId.SetValue((int)sWeaponId.GetValue());
				weaponCtrl.SelectWeapon(ToId);
				sToId.SetValue(0);
			}
			//Else, swap weapon 1<-->2
			else
			{
				var SwapId = (int)sWeaponId.GetValue();
				
				//from old record
				var OldWeaponId = (int)sOldWeaponId.GetValue();
				// Example: after a direct jump from weapon 1 to 3, the old id is 1, so the next
				// swap selects 2.
				if (OldWeaponId != 0)
				{
					SwapId = OldWeaponId;
					sOldWeaponId.SetValue(0);
				}
				
				if (SwapId == 1)
				{
					weaponCtrl.SelectWeapon(2);
				}
				else if (SwapId == 2)
				{
					weaponCtrl.SelectWeapon(1);
				}
			}

			return TaskStatus.Success;
		}
	}
}
