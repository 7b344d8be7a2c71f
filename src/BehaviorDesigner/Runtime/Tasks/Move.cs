/*
 * Two NavMeshAgent movement actions drive a character toward a shared Vector3 and report Running
 * until they finish. Both resolve the moving object and the agent's object from shared variables,
 * falling back to the owner. Both flip the Animator's "IsMove" flag, stop the agent on pause and
 * finish when the agent arrives or sIsDead is set. MoveMachineTo sets the stopping distance once
 * and issues the destination every tick. MoveTo issues it once, re-targets when the shared
 * position changes, adds straight-line and start-distance checks, and drives "VerticalSpeed" and
 * an optional "IsHuaBu" flag near the end of the path.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Math = System.Math;
namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame")]
    public class MoveMachineTo : Action
    {
        /// <summary>
        /// Object whose transform and Animator are used; it may differ from sNavMeshGM, which
        /// carries the agent.
        /// </summary>
        public SharedGameObject sSelfGameObject;
        public SharedGameObject sNavMeshGM;
        public SharedVector3 sCubPos;
        public SharedBool sIsDead;
        public SharedFloat sStoppingDistance;   // How close the object should get to the target before stopping.
        public SharedInt sGameWorldRotationY;   //游戏的固定视角

        private Vector3 _vec3Target;
        private float nextDistance;
        private GameObject Target;
        private GameObject NavMeshGM;
        private Animator PAnimator;
        private UnityEngine.NavMeshAgent agent;
        private float MaxDistance;
        private Vector3 LookAtZeroPos;

        public override void OnAwake()
        {
            base.OnAwake();
        }

        public override void OnStart()
        {
            base.OnStart();
            if (sSelfGameObject.Value == null)
            {
                Target = Owner.gameObject;
            }
            else
            {
                Target = sSelfGameObject.Value;
            }
            if (sNavMeshGM.Value==null)
            {
                NavMeshGM = Owner.gameObject;
            }
            else
            {
                NavMeshGM = sNavMeshGM.Value;
            }
            PAnimator = Target.GetComponent<Animator>();
            agent = NavMeshGM.GetComponent<UnityEngine.NavMeshAgent>();
            // The agent's stopping distance is overwritten here, so AgentStopping measures arrival
            // against sStoppingDistance.
            agent.stoppingDistance = sStoppingDistance.Value;
            // The old path is cleared so that an earlier destination does not linger before
            // SetDestination runs in OnUpdate.
            agent.ResetPath();
            _vec3Target =sCubPos.Value;
            MaxDistance = Vector3.Distance(Target.transform.position, _vec3Target);
            LookAtZeroPos = new Vector3(0, sGameWorldRotationY.Value, 0);
        }
        /// <summary>
        /// Pausing stops the agent and unpausing resumes it, each only when the agent still exists
        /// and is active.
        /// </summary>
        public override void OnPause(bool paused)
        {
            base.OnPause(paused);
            if (paused)
            {
                if (agent && agent.isActiveAndEnabled)
                {
                    agent.Stop();
                }
            }
            else
            {
                if (agent && agent.isActiveAndEnabled)
                {
                    agent.Resume();
                } 
            }
        }
        public override TaskStatus OnUpdate()
        {
            // Death is checked before any path work, so a dead character stops and the task
            // succeeds that same tick.
            if ((bool)sIsDead.GetValue())
            {
                StopMove();
                return TaskStatus.Success;
            }
            // The destination is reissued every tick, so the agent follows changes made to
            // _vec3Target.
            agent.SetDestination(_vec3Target);
            if (AgentDone())
            {
                StopMove();
                return TaskStatus.Success;
            }
            else
            {
                float Distance = agent.desiredVelocity.magnitude;
                if (PAnimator)
                {
                    PAnimator.SetBool("IsMove", true);
                }
            }
            return TaskStatus.Running;
        }

        private void StopMove()
        {
            agent.Stop();
            if (PAnimator)
            {
                PAnimator.SetBool("IsMove", false);
            }
        }

        // Return true if the agent has arrived close to the destination.
        private bool AgentDone()
        {//能够做到的最贴近目标距离或已经能够到的位置是否在触发距离范围内
            // While a path is still being computed remainingDistance is not reliable, so arrival
            // is only judged once pathPending is false.
            return !agent.pathPending && AgentStopping();
        }

        // Return true if the agent has arrived close to the destination.
        private bool AgentStopping()
        {//到达目标的距离
            return agent.remainingDistance <= agent.stoppingDistance;
        }
    }
    /// <summary>
    /// Unlike MoveMachineTo, this action relies on the agent's existing stoppingDistance for
    /// AgentDone. It uses sStoppingDistance only for its own straight-line check.
    /// </summary>
    [TaskCategory("ShootGame")]
    public class MoveTo : Action
    {
        /// <summary>
        /// When true, a slide flag "IsHuaBu" is set on the Animator near the end of the path;
        /// sHuaBuDistance sets how near.
        /// </summary>
        public SharedBool sCanHuaBu=false;
        public SharedFloat sHuaBuDistance=3;

        public SharedGameObject sSelfGameObject;
        public SharedGameObject sNavMeshGM;
        public SharedVector3 sCubPos;
        public SharedBool sIsDead;
        public SharedFloat sStoppingDistance;   // How close the object should get to the target before stopping.
        public SharedInt sGameWorldRotationY;   //游戏的固定视角

        private Vector3 _vec3Target;
        private float nextDistance;
        private GameObject Target;
        private GameObject NavMeshGM;
        private Animator PAnimator;
        private UnityEngine.NavMeshAgent agent;
        private float MaxDistance;
        private Vector3 LookAtZeroPos;

        public override void OnAwake()
        {
            base.OnAwake();
        }

        public override void OnStart()
        {
            base.OnStart();
            InitProperties();
        }
        /// <summary>
        /// OnReset re-runs the same setup, so a reset task starts with a fresh path.
        /// </summary>
        public override void OnReset()
        {
            base.OnReset();
            InitProperties();
        }

        /// <summary>
        /// Shared by OnStart, OnReset and OnUpdate's re-targeting; each call clears the path and
        /// issues a new destination.
        /// </summary>
        void InitProperties()
        {
            if (sSelfGameObject.Value == null)
            {
                Target = Owner.gameObject;
            }
            else
            {
                Target = sSelfGameObject.Value;
            }
            if (sNavMeshGM.Value == null)
            {
                NavMeshGM = Owner.gameObject;
            }
            else
            {
                NavMeshGM = sNavMeshGM.Value;
            }
            PAnimator = Target.GetComponent<Animator>();
            agent = NavMeshGM.GetComponent<UnityEngine.NavMeshAgent>();
            //设置新的目标时完全重新计算路点，起点更新
            agent.ResetPath();
            _vec3Target = sCubPos.Value;
            // The distance at setup time; OnUpdate finishes at once when it is under 0.2.
            MaxDistance = Vector3.Distance(Target.transform.position, _vec3Target);
            LookAtZeroPos = new Vector3(0, sGameWorldRotationY.Value, 0);
            agent.SetDestination(_vec3Target);
        }
        public override void OnPause(bool paused)
        {
            base.OnPause(paused);
            if (paused)
            {
                if (agent && agent.isActiveAndEnabled)
                {
                    agent.Stop();
                }
                if (PAnimator && PAnimator.isInitialized)
                {
                    PAnimator.SetFloat("VerticalSpeed", 0);
                }
            }
            else
            {
                if (agent && agent.isActiveAndEnabled)
                {
                    agent.Resume();
                }
              
            }
        }

        public override TaskStatus OnUpdate()
        {
            // When the shared position changes, setup runs again, which also recomputes
            // MaxDistance from the current position.
            if (!_vec3Target.Equals(sCubPos.Value))
            {
                InitProperties();
            }
            // Straight-line distance can end the move before the agent's path distance does; with
            // a stopping distance of 1 and a target 0.8 away, the task succeeds.
            if (Vector3.Distance(Target.transform.position, _vec3Target) <= sStoppingDistance.Value)
            {
                StopMove();
                return TaskStatus.Success;
            }
            if (MaxDistance < 0.2f)
            {
                StopMove();
                return TaskStatus.Success;
            }
            if ((bool)sIsDead.GetValue())
            {
                StopMove();
                return TaskStatus.Success;
            }
            // The checks run in this order: straight-line distance, start distance, death, then
            // agent arrival. Any one of them stops the move with Success.
            if (AgentDone())
            {
                StopMove();
                return TaskStatus.Success;
            }
            if (sCanHuaBu.Value)
            {
                // Path left beyond the stopping point; with remaining 3.5, stopping 1 and
                // sHuaBuDistance 3, h is 2.5 and in range, while remaining 5 gives 4 and is
                // skipped.
                float h = agent.remainingDistance - agent.stoppingDistance;
                if (h > 0 && h <= sHuaBuDistance.Value)
                {
                    Vector3 Bo = (LookAtZeroPos - Target.transform.position).normalized;
                    // The slide is only flagged when the Animator's "EvadeSide" integer is
                    // nonzero.
                    if (PAnimator && PAnimator.GetInteger("EvadeSide") != 0)
                    {
                        PAnimator.SetBool("IsHuaBu", true);
                    }
                }
                

            }
            // The animation speed is half the agent's desired speed, so a desired speed of 4 sets
            // "VerticalSpeed" to 2.
            float TheSpeed = agent.desiredVelocity.magnitude;
            if (PAnimator)
            {
                PAnimator.SetFloat("VerticalSpeed", TheSpeed/2);
                PAnimator.SetBool("IsMove", true);
            }
            return TaskStatus.Running;
        }

        /// <summary>
        /// Resets every Animator value this action sets; "IsHuaBu" is only cleared when sliding is
        /// enabled.
        /// </summary>
        private void StopMove()
        {
            agent.Stop();
            if (PAnimator)
            {
                PAnimator.SetFloat("VerticalSpeed", 0);
                PAnimator.SetBool("IsMove", false);
                if (sCanHuaBu.Value)
                {
                    PAnimator.SetBool("IsHuaBu", false);
                }
            }
        }

        // Return true if the agent has arrived close to the destination.
        private bool AgentDone()
        {//能够做到的最贴近目标距离或已经能够到的位置是否在触发距离范围内
            return !agent.pathPending && AgentStopping();
        }

        // Return true if the agent has arrived close to the destination.
        private bool AgentStopping()
        {//到达目标的距离
            return agent.remainingDistance<=agent.stoppingDistance;
        }
    }
}
