/*
 * Counts a wave down from sWaveTimer in sTimer, optionally showing the time as MM:SS on a UILabel,
 * and succeeds once the time reaches zero.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Wave")]
    public class WaveTimer : Action
    {
        public SharedGameObject sTimerLabel;
        public SharedFloat sWaveTimer;
        public SharedFloat sTimer;

        public override void OnStart()
        {
            base.OnStart();
            sTimer.SetValue(sWaveTimer.GetValue());
        }

        public override TaskStatus OnUpdate()
        {
            float _curTime = (float)sTimer.GetValue();
            // The label and the end check use the value read before this frame's decrement; for
            // example, 61.5 shows 01:01, and the task ends on its first tick only when sWaveTimer
            // starts at 0 or below.
            sTimer.SetValue(_curTime - Time.deltaTime);
            if (!sTimerLabel.IsNone)
            {
                string _minute = string.Format("{0:D2}", (int)(_curTime / 60));
                string _second = string.Format("{0:D2}", (int)(_curTime % 60));
                ((GameObject)sTimerLabel.GetValue()).GetComponent<UILabel>().text = _minute + ":" + _second;
            }
            if (_curTime <= 0)
            {
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Running;
            }
        }
    }
}
