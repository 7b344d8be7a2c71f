/*
 * Area-damage object that, when set off, collects the colliders on AffectRangeLayer inside a
 * sphere of radius DamageRange and sends each one a copy of DamageInformation through
 * SendMessageUpwards under HandleName. Update sets it off LifeCycle seconds after createTime,
 * either when AutoExplode is set at start or after startTimer turns that flag on; impactReaction
 * can also be called directly. onFinished listeners run before the damage pass. OnDestroyed
 * listeners run when the object is destroyed, and both lists are then cleared. If
 * DestroyWhenExplode is false, Reset rearms the object instead of destroying it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplosionObj : MonoBehaviour
{
    public float DamageRange = 50f;
    public string HandleName = "ReceiveDamage";

    protected Transform SelfTransform;
    protected Collider SelfCollider;
    protected Rigidbody SelfRigidBody;

    public float LifeCycle = 1f;
    public float ImpactTimer = 5f;

    public bool DestroyWhenExplode = true;
    public DamageConfig DamageInformation;

    public bool AutoExplode = false;

    public AudioClip ImpactAudio;
    public AudioClip TimerAudio;

    public GameObject ImpactPrefab;
    public LayerMask AffectRangeLayer;

    [HideInInspector]
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [HideInInspector]
    public List<EventDelegate> OnDestroyed = new List<EventDelegate>();

    /// <summary>
    /// Set true on the first impact and never cleared, so Update sets the object off at most once;
    /// any later detonation needs a direct impactReaction call.
    /// </summary>
    private bool numone = false;

    protected bool impactStarted = false;
    protected float createTime;

    private bool IsAutoExplodeByFunc = false;

    // Use this for initialization
    private void Start()
    {
        SelfTransform = transform;
        SelfCollider = GetComponent<Collider>();

        if (SelfCollider)
        {
            // Forces a solid collider, so the body collides physically instead of passing through
            // as a trigger. The Rigidbody is looked up only when a collider exists.
            SelfCollider.isTrigger = false;
            SelfRigidBody = GetComponent<Rigidbody>();
        }

        if (AutoExplode)
        {
            // createTime is set here only when AutoExplode is on at start; otherwise startTimer
            // sets it when it arms the timer.
            createTime = Time.time;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Example: with LifeCycle 1 and createTime 10.0, the first frame where Time.time is at
        // least 11.0 sets it off.
        if (!numone && AutoExplode && !impactStarted && (Time.time - createTime >= LifeCycle))
        {
            impactReaction();
        }
    }

    void OnDestroy()
    {
        EventDelegate.Execute(OnDestroyed);

        onFinished.Clear();
        OnDestroyed.Clear();
    }

    public void startTimer()
    {
        // A second call while the object is already armed does nothing, so the countdown is not
        // restarted.
        if (!AutoExplode)
        {
            AutoExplode = true;
            createTime = Time.time;

            if (TimerAudio != null)
            {
                Utils.PlaySoundAtPosition(TimerAudio, SelfTransform.position);
            }

            // Records that AutoExplode came from this call, so Reset can switch it back off after
            // a non-destroying blast.
            IsAutoExplodeByFunc = true;
        }
    }

    public virtual void impactReaction()
    {
        // Listeners run before the damage pass, while this object and its position still exist.
        EventDelegate.Execute(onFinished);

        impactStarted = true;
        numone = true;

        Collider[] affectedList = Physics.OverlapSphere(SelfTransform.position, DamageRange, AffectRangeLayer.value);

        if (ImpactPrefab != null)
        {
            GameObject impact =
                GameObject.Instantiate(ImpactPrefab, SelfTransform.position, ImpactPrefab.transform.rotation) as GameObject;

            // The impact effect removes itself after ImpactTimer seconds, whatever happens to this
            // object.
            Destroy(impact, ImpactTimer);
        }

        if (ImpactAudio != null)
        {
            Utils.PlaySoundAtPosition(ImpactAudio, SelfTransform.position, 1f, null, DamageRange);
        }

        DamageConfig dc = null;

        List<Collider> list = new List<Collider>();

        Collider col = null;

        for (int i = 0, imax = affectedList.Length; i < imax; i++)
        {
            col = affectedList[i];

            // Each collider gets its own DamageConfig, so each receiver sees its own direction and
            // hit point. Damage, Power and Sender are copied, and Base is this object.
            dc = new DamageConfig();
            dc.Damage = DamageInformation.Damage;
            dc.Power = DamageInformation.Power;
            dc.Sender = DamageInformation.Sender;
            dc.Base = gameObject;
            dc.IsExplosion = true;

            dc.collider = col;
            dc.Dir = (col.transform.position - base.transform.position).normalized;
            dc.HitPoint = col.transform.position;

            // The list allows at most one message per collider. Several colliders under one parent
            // still each send a message, so a receiver higher up can get more than one.
            if (list.IndexOf(col) == -1)
            {
                list.Add(col);
                // DontRequireReceiver lets colliders with no HandleName method be skipped without
                // an error.
                col.SendMessageUpwards(HandleName, dc, SendMessageOptions.DontRequireReceiver);
            }
        }
        list.Clear();

        if (DestroyWhenExplode)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// Rearms the object after a blast. A timer armed by startTimer is turned off again, while an
    /// AutoExplode set from the start restarts its countdown from now.
    /// </summary>
    private void Reset()
    {
        impactStarted = false;

        if (IsAutoExplodeByFunc)
        {
            AutoExplode = false;
            IsAutoExplodeByFunc = false;
        }

        if (AutoExplode)
        {
            createTime = Time.time;
        }
    }
}
