/*
 * Component on a weapon model holding its bullet and effect prefabs, sounds, UI objects and
 * attachment points. Awake looks up child transforms named Lhand, Rhand, CapsulePosition,
 * MuzzleFlashPosition and TrajectoryPosition and overwrites those fields, so Inspector values for
 * them are replaced and a missing child leaves the field null. PhysicsFireObjectPosition is not
 * looked up.
 */
using UnityEngine;

public class WeaponObj : MonoBehaviour {
    public BulletType.Type BulletType;
    public FireType.Type FireType;
	
    /* Sounds and effects */

    public GameObject BulletPrefab;
    public GameObject ParticleHitPrefab;
    public GameObject ParticleExplosion;

	public Transform LeftHandIK;
	public Transform RightHandIK;
    public AudioClip ShootSound;
    public AudioClip ReloadSound;
    public AudioClip NoBulletsSound;
    public GameObject Capsule;
    public Transform CapsulePosition;
    public GameObject MuzzleFlash;
    public Transform MuzzleFlashPosition;

    public GameObject Trajectory;
    public Transform TrajectoryPosition;

    public GameObject PhysicsFireObject;
    public Transform PhysicsFireObjectPosition;

    public GameObject CrossUI;
    public GameObject ScopeUI;
    public GameObject ScopeCrossUI;
    public GameObject CoverCrossUI;
    public GameObject LaserObject;

    public vp_Shooter Shooter;
    public GameObject ShooterGM;

    private Transform PTransform;

    void Awake() {
        PTransform = transform;
        // A plain name matches direct children only, not deeper descendants.
        LeftHandIK = PTransform.FindChild("Lhand");
        RightHandIK = PTransform.FindChild("Rhand");
        CapsulePosition = PTransform.FindChild("CapsulePosition");
        MuzzleFlashPosition = PTransform.FindChild("MuzzleFlashPosition");
        TrajectoryPosition = PTransform.FindChild("TrajectoryPosition");
    }

    void Start() {
    }

    void Update() {
    }
}
