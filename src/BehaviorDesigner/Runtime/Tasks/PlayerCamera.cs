/*
 * Runs a third-person camera as a behavior tree action that never finishes. Swipes from up to
 * three fingers build a yaw/pitch aim from a snapshot plus the summed drag, clamped by ViewRange.
 * OnUpdate turns the player toward that yaw when free rotation is on. SetPosition then places the
 * camera behind the LookAt point, easing a shoulder pivot and pulling the camera in front of
 * obstacles. While that pivot eases and a focus point is set, the aim is recomputed to look at the
 * point instead. AimTouchReset, also called from SwapWeapon, drops touch state and sets the drag
 * speed.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame")]
	public class PlayerCamera : Action
    {
        /// <summary>
        /// Set by OnAwake, so it holds the last instance to awake.
        /// </summary>
        public static PlayerCamera instance;
        public SharedTransform sLookAt;
        public SharedBool sIsMoveToCover;
        public SharedBool sIsAim;
        public SharedVector3 sPlayerAngles;
        public SharedVector3 sCurFocusPos;
        public SharedBool sFreeRotation;
        public SharedBool sUseScope;
        public SharedBool sActiveScope;
        public SharedBool sIsNeedFocus;
        /// <summary>
        /// Scales the pivot's x in SetPosition, so -1 mirrors the camera sideways; OnUpdate also
        /// uses -1 to choose its -20 yaw offset.
        /// </summary>
        public SharedInt sCoverPivot = 1;
        public SharedBool sIsCrouched = false;
        public SharedBool sIsGameOver = false;

        /// <summary>
        /// 目标高度
        /// </summary>
        public float targetHeight = 1.7f;
        public float distance = 4f;
        public float maxDistance = 4f;
        public float minDistance = 1f;

        /// <summary>
        /// 偏移量
        /// </summary>
        public Vector3 Pivot = new Vector3(-0.32f, 0.11f, 1.14f);
        /// <summary>
        /// 准星位置
        /// </summary>
        public Vector3 AimPivot = new Vector3(-0.21f, 0.03f, 0.29f);
        /// <summary>
        /// 蹲伏准星位置
        /// </summary>
        public Vector3 AimCrouchPivot = new Vector3(-0.27f, 0.16f, 0.3f);

        public Vector3 GameOverPivot = new Vector3(-0.27f, 0.16f, 0.3f);

        // Y正轴调整
        public float AdjustAimUpAfter = -24;
        public Vector3 AdjustAimUp = new Vector3(0, -0.05f, -0.11f);
        // Y负轴调整
        public float AdjustAimDownAfter =24f;
        public Vector3 AdjustAimDown = new Vector3(0, -0.08f, -0.33f);

        public LayerMask correctedLayer;
        private float yAim;
        private float xAim;
        /// <summary>
        /// Pivot actually used for placement; SetPosition eases it toward the pivot for the current
        /// state.
        /// </summary>
        private Vector3 diffPivot;
        /// <summary>
        /// currentDistance persists between frames; correctedDistance is the head-to-hit distance,
        /// or maxDistance when the line is clear.
        /// </summary>
        private float currentDistance;
        private float desiredDistance;
        private float correctedDistance;
        private Vector3 AdjustAimVector;
        private bool freeRotation;
        private bool isDrag;
        private bool touchMoveZone;
        /// <summary>
        /// Per-finger slots for indices 0 to 2; a finger's drag is TouchPosis minus Origins.
        /// </summary>
        private bool[] fingerEnable = new bool[3];
        private Vector2 TouchPosi;
        private Vector2[] Origins = new Vector2[3];
        private Vector2[] TouchPosis = new Vector2[3];
        private Vector2 Origin;
        private int[] fingerIds = new int[3]{-1,-1,-1};
        private int OriginNum;
        /// <summary>
        /// Aim captured when the first finger starts; ChangeCameraPos adds the drag to these
        /// values, not to the live aim.
        /// </summary>
        private float OldX;
        private float OldY;
        private Touch tMove;
        private Touch tOther;

        [HideInInspector]
        public Transform LookAt;
        [HideInInspector]
        public Transform AimTarget;
        private Vector3 PlayerAngles;

        [HideInInspector]
        public int GameWorldRotationY;

        /// <summary>
        /// Aim limits as magnitudes: x bounds negative AimX, z positive AimX, y negative AimY and w
        /// positive AimY.
        /// </summary>
        [HideInInspector]
        public Vector4 ViewRange;

        private float AimMoveSpeedAcc = 1f;
        private bool currentAim;
        private RaycastHit CurCollisionHit;
        private Vector3 CurFocusPos;

        private Vector2 _MoveDetail;

        public static float DRAG_SPEED_DEFAULT = 1f;
        public static float DRAG_SPEED_A = 0.8f;
        public static float DRAG_SPEED_B = 0.2f;


        public float AimX
        {
            get
            {
                return xAim;
            }
            set
            {
                xAim = value;
            }
        }
        public float AimY
        {
            get
            {
                return yAim;
            }
            set
            {
                yAim = value;
            }
        }
        public bool IsDrag
        {
            get
            {
                return isDrag;
            }
        }

        public Vector2 MoveDetail{
            get{
                return _MoveDetail;
            }
        }

        public override void OnAwake()
        {
            base.OnAwake();
            instance = this;
        }

        /// <summary>
        /// True only when the first collider hit has exactly this name; the ray runs 1000 units
        /// from the UI camera through the screen point.
        /// </summary>
        private bool CheckIsClickUI(Vector3 position, string filterName)
        {
            RaycastHit outHit;
            string hitObjectName = string.Empty;
            Ray ray = UICamera.currentCamera.ScreenPointToRay(position);
            if (Physics.Raycast(ray, out outHit, 1000f))
            {
                hitObjectName = outHit.collider.name;
                if (hitObjectName == filterName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the first finger snapshots the aim into OldX/OldY. Later fingers just record an
        /// origin, and a finger that starts again keeps its drag, so the aim is always rebuilt from
        /// that snapshot plus the summed drag of all fingers.
        /// </summary>
        public void On_SwipeStart(Gesture gesture)
        {
            // Indices above 2 don't fit the three slots and are ignored, as in On_Swipe and
            // On_SwipeEnd.
            if(gesture.fingerIndex > 2)
            {
                return;
            }
            
            if (!isDrag)
            {
                isDrag = true;
                OldX = AimX;
                OldY = AimY;                
            }

            // Shifting the origin by the kept drag preserves the finger's contribution. Example:
            // origin (100,100), last (150,100), restart at (300,300) gives origin (250,300), still
            // a (50,0) drag.
            Vector2 keptDrag = TouchPosis[gesture.fingerIndex] - Origins[gesture.fingerIndex];
            Origins[gesture.fingerIndex] = gesture.position - keptDrag;
            TouchPosis[gesture.fingerIndex] = gesture.position;
            fingerEnable[gesture.fingerIndex] = true;
        }

        public void On_Swipe(Gesture gesture)
        {
            if(gesture.fingerIndex > 2)
            {
                return;
            }

            // A move from a finger that was never started, such as after a reset mid-gesture,
            // starts it at the current position.
            if(!fingerEnable[gesture.fingerIndex])
            {
                On_SwipeStart(gesture);
            }
            
            TouchPosis[gesture.fingerIndex] = gesture.position;
            _MoveDetail = gesture.deltaPosition;
        }

        /// <summary>
        /// When the last active finger ends, touch state is cleared; the aim keeps its last
        /// computed value and the next drag snapshots from it.
        /// </summary>
        public void On_SwipeEnd(Gesture gesture)
        {
            if(gesture.fingerIndex > 2)
            {
                return;
            }
            
            if (fingerEnable[gesture.fingerIndex])
            {
                TouchPosis[gesture.fingerIndex] = gesture.position;
                
                fingerEnable[gesture.fingerIndex] = false;
                
                bool isOk = true;
                for(int i = 0;i < fingerEnable.Length;i++)
                {
                    if(fingerEnable[i])
                    {
                        isOk = false;
                        break;
                    }
                }

                if(isOk)
                {
                    StopEasyTouch();
                }
            }
        }

       

        /// <summary>
        /// Dropping isDrag and the per-finger arrays makes the next On_SwipeStart take a fresh
        /// snapshot.
        /// </summary>
        public void ResetEasyTouch()
        {
            isDrag = false;

            _MoveDetail = Vector2.zero;

            Origins = new Vector2[3];
            TouchPosis = new Vector2[3];

            fingerEnable = new bool[3];
        }
        public void StopEasyTouch()
        {
            ResetEasyTouch();
        }

        public void On_Pinch(Gesture gesture)
        {
        }


        // Use this for initialization
        public override void OnStart()
        {
            base.OnStart();
            LookAt = sLookAt.Value;
            AimTarget = GameSystem.instance.CurrentCamera.Target.transform;
            diffPivot = Vector3.zero;
            AdjustAimVector = Vector3.zero;
            // GetValue returns object, so these unboxing casts need the globals to hold exactly an
            // int and a Vector4.
            GameWorldRotationY = (int)BehaviorDesigner.Runtime.GlobalVariables.Instance.GetVariable("GameWorldRotationY").GetValue();
            ViewRange = (Vector4)BehaviorDesigner.Runtime.GlobalVariables.Instance.GetVariable("ViewRange").GetValue();

            xAim = 0;
            yAim = 0;
            currentDistance = distance;
            desiredDistance = distance;
            correctedDistance = distance;


        }

        /// <summary>
        /// Order matters: the player yaw uses last frame's aim, MoveCamera applies touch before
        /// SetPosition places the camera, and an aim toggle resets touch after that.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            freeRotation = sFreeRotation.Value;
            if (freeRotation)
            {
                // Player yaw is the camera yaw minus 20 with the mirrored pivot and no scope, else
                // minus 10. Example: AimX 15 and world 90 give 55 or 65.
                if (sCoverPivot.Value == -1 && !sUseScope.Value)
                {
                    sPlayerAngles.SetValue(new Vector3(0, xAim * -1 - 20 + GameWorldRotationY, 0));
                }
                else
                {
                    sPlayerAngles.SetValue(new Vector3(0, xAim * -1 - 10 + GameWorldRotationY, 0));
                }

            }

            MoveCamera();
            SetPosition();

            // Only a change of sIsAim resets touch, so the drag speed is re-derived once per
            // toggle.
            if (currentAim != sIsAim.Value)
            {
                currentAim = sIsAim.Value;
                AimTouchReset();
            }

            if (sIsGameOver.Value)
            {
                ResetCameraPos();
            }

            return TaskStatus.Running;
        }

        public override void OnLateUpdate()
        {
            base.OnLateUpdate();
        }

        /// <summary>
        /// Clearing touch keeps drag made at the old speed from being reapplied. Example: aiming
        /// through a scope gives 0.2, unless the sniper's weapon data id is 18, which keeps 0.8.
        /// </summary>
        public void AimTouchReset()
        {
            if (currentAim)
            {
                AimMoveSpeedAcc = DRAG_SPEED_A;
                if (sUseScope.Value)
                {
                    AimMoveSpeedAcc = DRAG_SPEED_B;
                    if (PlayerController.instance.Sniper.WeaponDataId == 18)
                    {
                        AimMoveSpeedAcc = DRAG_SPEED_A;
                    }
                }

            }
            else
            {
                AimMoveSpeedAcc = DRAG_SPEED_DEFAULT;
            }

            TouchControlReset();
        }

        public void TouchControlReset()
        {
            ResetEasyTouch();
        }

        public void ResetCameraPos()
        {
            AimX = OldX = 0;
            AimY = OldY = 0;
            ChangeCameraPos();
        }

        /// <summary>
        /// Rebuilds the aim from OldX/OldY on each call. Finger drags are scaled and summed, 0.1
        /// degree per pixel is subtracted, and each sign is capped on its own side. Example: OldY 0
        /// and +100 px in y at speed 1 give AimY -10, kept if ViewRange.y is at least 10.
        /// </summary>
        public void ChangeCameraPos()
        {
            Vector2 MoveDetail = Vector2.zero;
            Vector2 addMoveDetail = Vector2.zero;
            for(int i=0;i<3;i++)
            {
                MoveDetail = TouchPosis[i] - Origins[i];

                addMoveDetail = addMoveDetail + MoveDetail * AimMoveSpeedAcc;
            }

            MoveDetail = addMoveDetail;

            AimY = OldY - MoveDetail.y * 0.1f;
            // Zero counts as positive, so it takes the w branch and stays 0.
            float MathY2 = (AimY == 0 ? 1 : AimY / Mathf.Abs(AimY));
            if (MathY2 == 1)
            {
                AimY = Mathf.Min(Mathf.Abs(AimY), ViewRange.w) * MathY2;
            }
            else
            {
                AimY = Mathf.Min(Mathf.Abs(AimY), ViewRange.y) * MathY2;
            }



            AimX = OldX - MoveDetail.x * 0.1f;

            // Negating AimX does not change the zero test; positive values are capped by z,
            // negative ones by x.
            float MathX2 = (-AimX == 0 ? 1 : AimX / Mathf.Abs(AimX));

            if (MathX2 == 1)
            {
                AimX = Mathf.Min(Mathf.Abs(AimX), ViewRange.z) * MathX2;
            }
            else
            {
                AimX = Mathf.Min(Mathf.Abs(AimX), ViewRange.x) * MathX2;
            }

        }

        /// <summary>
        /// Touch moves the aim only while no focus is needed; once the drag has changed the aim,
        /// the shared focus point is copied locally.
        /// </summary>
        private void MoveCamera()
        {	
			if (isDrag && !sIsNeedFocus.Value)
			{
				ChangeCameraPos();

				if (AimX != OldX || AimY != OldY)
				{
					CurFocusPos = sCurFocusPos.Value;
				}
			}

            // Moving to cover or an unset shared point clears both copies, which ends focusing in
            // SetPosition.
            if (sIsMoveToCover.Value || sCurFocusPos.Value == Vector3.zero)
            {
                sCurFocusPos.Value = CurFocusPos = Vector3.zero;
            }
        }

        /// <summary>
        /// Picks the pivot for the aim, crouch, game-over and cover state and eases toward it. It
        /// then places the camera by the focus point or by the touch aim, and writes the camera and
        /// AimTarget.
        /// </summary>
        public void SetPosition()
        {
            desiredDistance = Mathf.Clamp(currentDistance, minDistance, maxDistance);
            correctedDistance = desiredDistance;
            Vector3 pivot = Vector3.zero;

            if (sIsAim.Value)
            {
                if (!sIsCrouched.Value)
                {
                    pivot = AimPivot;
                }
                else
                {
                    pivot = AimCrouchPivot;
                }
            }
            else
            {
                pivot = Pivot;
            }

            if (sIsGameOver.Value)
            {
                pivot = GameOverPivot;
            }

            pivot.x *= sCoverPivot.Value;

            bool isNeedFocus = true;

            // isNeedFocus stays true while diffPivot moves, including the frame it snaps, and
            // becomes false only once it already equals the target; the shared flag is written
            // only on change.
            if (diffPivot == pivot)
            {
                isNeedFocus = false;
            }
            else if (Vector3.Distance(diffPivot, pivot) < 0.1f)
            {
                diffPivot = pivot;
            }
            else
            {
                diffPivot = Vector3.Lerp(diffPivot, pivot, 10 * Time.deltaTime);
            }

            if (isNeedFocus != sIsNeedFocus.Value)
            {
                sIsNeedFocus.Value = isNeedFocus;
            }

            bool IsCorrected = false;
            Quaternion rotation;
            Vector3 CamPos;

            

            if (CurFocusPos != Vector3.zero && isNeedFocus)
            {
               ST_FocusData FocusData = FocusCameraToTarget(CurFocusPos);
               IsCorrected = FocusData.isCorrected;
               rotation = FocusData.rotation;
               CamPos = FocusData.CamPos;
            }
            else
            {
                ST_FocusData FocusData = CalculateCameraAni();
                IsCorrected = FocusData.isCorrected;
                rotation = FocusData.rotation;
                CamPos = FocusData.CamPos;
            }

            // A clear line takes maxDistance; a blocked one only lets the distance grow. Example:
            // current 3 with a hit at 2 stays 3, and a hit at 3.5 gives 3.5.
            currentDistance = !IsCorrected || correctedDistance > currentDistance ? correctedDistance : currentDistance;

            // With the scope active, the camera and AimTarget ease in at 10 and 8 times the frame
            // time instead of snapping; AimTarget heads for a point 10 units along the camera's
            // forward.
            if(sActiveScope.Value)
            {
                GameSystem.instance.CurrentCamera.transform.position = Vector3.Lerp(GameSystem.instance.CurrentCamera.transform.position, CamPos, 10 * Time.deltaTime);

                GameSystem.instance.CurrentCamera.transform.rotation = Quaternion.Slerp(GameSystem.instance.CurrentCamera.transform.rotation, rotation, 10 * Time.deltaTime);

                AimTarget.position = Vector3.Lerp(AimTarget.position, GameSystem.instance.CurrentCamera.transform.position + GameSystem.instance.CurrentCamera.transform.forward * 10f, 8 * Time.deltaTime);
            }else{

                GameSystem.instance.CurrentCamera.transform.position = CamPos;
                GameSystem.instance.CurrentCamera.transform.rotation = rotation;

                AimTarget.position = GameSystem.instance.CurrentCamera.transform.position + GameSystem.instance.CurrentCamera.transform.forward * 10f;
            
            }
        }

        /// <summary>
        /// Orbits the head point (LookAt raised by targetHeight) by pitch AimY and yaw -AimX +
        /// GameWorldRotationY, offset by the rotated pivot times desiredDistance.
        /// </summary>
        public ST_FocusData CalculateCameraAni()
        {
            ST_FocusData FocusData = new ST_FocusData();
            Vector3 trueTargetPosition = new Vector3(LookAt.position.x, LookAt.position.y + targetHeight, LookAt.position.z);

            FocusData.rotation = Quaternion.Euler(AimY, -AimX + GameWorldRotationY, 0);
            // Example: no rotation, diffPivot (-0.32, 0.11, 1.14), distance 4 and targetHeight 1.7
            // give LookAt + (1.28, 1.26, -4.56).
            FocusData.CamPos = LookAt.position - (FocusData.rotation * (diffPivot + AdjustAimVector) * desiredDistance + new Vector3(0, -targetHeight, 0));

            // A blocked line moves the camera to the hit point and sets correctedDistance to the
            // head-to-hit distance.
            FocusData.isCorrected = CorrectedChecked(trueTargetPosition, FocusData.CamPos);

            if (FocusData.isCorrected)
            {
                FocusData.CamPos = CurCollisionHit.point;
                correctedDistance = Vector3.Distance(trueTargetPosition, FocusData.CamPos);
            }
            else
            {
                correctedDistance = maxDistance;
            }

            return FocusData;
        }

        /// <summary>
        /// Clears touch, places the camera at maxDistance with the old aim and looks from there at
        /// TargetPos. It writes that view back into AimX/AimY so touch continues from it, then
        /// places the camera again at desiredDistance.
        /// </summary>
        public ST_FocusData FocusCameraToTarget(Vector3 TargetPos, bool UpdateCurFocusPos = false)
        {
            if (UpdateCurFocusPos)
            {
                CurFocusPos = TargetPos;
            }
            AimTouchReset();
        

            ST_FocusData FocusData = new ST_FocusData();

            Vector3 trueTargetPosition = new Vector3(LookAt.position.x, LookAt.position.y + targetHeight, LookAt.position.z);

            FocusData.rotation = Quaternion.Euler(AimY, -AimX + GameWorldRotationY, 0);
            FocusData.CamPos = LookAt.position - (FocusData.rotation * (diffPivot + AdjustAimVector) * maxDistance + new Vector3(0, -targetHeight, 0));

            FocusData.isCorrected = CorrectedChecked(trueTargetPosition, FocusData.CamPos);

            if (FocusData.isCorrected)
            {
                FocusData.CamPos = CurCollisionHit.point;
                correctedDistance = Vector3.Distance(trueTargetPosition, FocusData.CamPos);
            }
            else
            {
                correctedDistance = maxDistance;
            }

            Vector3 CameraToPoint = TargetPos - FocusData.CamPos;
            FocusData.rotation = Quaternion.LookRotation(CameraToPoint);

            Vector3 euler = FocusData.rotation.eulerAngles;

            // Converts the look yaw to AimX relative to the world rotation, so that the yaw
            // -AimX + GameWorldRotationY gives the look back. Example: world 0 and yaw 90 give
            // AimX -90.
            float camRY = euler.y;
            AimX = Mathf.DeltaAngle(camRY, GameWorldRotationY);

            // Pitch from eulerAngles runs from 0 to 360; values above 180 become negative, so 350
            // gives -10, the signed form that ViewRange clamps.
            if (euler.x > 180f)
            {
                AimY = euler.x - 360f;
            }
            else
            {
                AimY = euler.x;
            }

            
			
			// The returned position is recomputed with the look rotation, so it can differ from
			// the position the look was taken from.
			FocusData.CamPos = LookAt.position - (FocusData.rotation * (diffPivot + AdjustAimVector) * desiredDistance + new Vector3(0, -targetHeight, 0));
            FocusData.isCorrected = CorrectedChecked(trueTargetPosition, FocusData.CamPos);

            if (FocusData.isCorrected)
            {
                FocusData.CamPos = CurCollisionHit.point;
                correctedDistance = Vector3.Distance(trueTargetPosition, FocusData.CamPos);
            }
            else
            {
                correctedDistance = maxDistance;
            }

            return FocusData;

        }

        /// <summary>
        /// Linecast returns only the first hit on correctedLayer; a MainCamera-tagged hit gives
        /// false, and any other hit is stored in CurCollisionHit.
        /// </summary>
        private bool CorrectedChecked(Vector3 trueTargetPosition, Vector3  position)
        {
            bool isCorrected = false;
            RaycastHit mouintHit;
            if (Physics.Linecast(trueTargetPosition, position, out mouintHit, correctedLayer.value))
            {

                if (mouintHit.collider && mouintHit.collider.tag != "MainCamera")
                {
                    CurCollisionHit = mouintHit;
                    isCorrected = true;
                }
                else
                {
                    isCorrected = false;
                }

            }
            return isCorrected;
        }

        /// <summary>
        /// Eases AdjustAimVector by 10% toward AdjustAimUp below AdjustAimUpAfter and toward
        /// AdjustAimDown above AdjustAimDownAfter, else by 8% toward zero. Both checks run on each
        /// call, so between the limits it decays twice.
        /// </summary>
        private void AdjustCameraAim()
        {
            if (AdjustAimUpAfter != 0 && AdjustAimUp != Vector3.zero)
            {
                if (yAim < AdjustAimUpAfter)
                {
                    AdjustAimVector = Vector3.Lerp(AdjustAimVector, AdjustAimUp, 0.1f);
                }
                else
                {
                    AdjustAimVector = Vector3.Lerp(AdjustAimVector, Vector3.zero, 0.08f);

                }

                if (yAim > AdjustAimDownAfter)
                {
                    AdjustAimVector = Vector3.Lerp(AdjustAimVector, AdjustAimDown, 0.1f);
                }
                else
                {
                    AdjustAimVector = Vector3.Lerp(AdjustAimVector, Vector3.zero, 0.08f);

                }
            }
        }

        public struct ST_FocusData
        {
            public bool isCorrected;
            public Quaternion rotation;
            public Vector3 CamPos;
        }
    }

	
}
