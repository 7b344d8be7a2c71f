/*
 * Applies incoming damage to an avatar, drives its floating health bar, and runs its death,
 * ragdoll, despawn and revive cycle. No damage lands until Update sees playerInit. The public
 * entry points drop hits on dead, uninitialized, friendly or repeated targets and funnel into
 * dealDamage. dealDamage honours IsNoHit, signals the tree, updates the bar and lowers hp or hit
 * count, calling DeadMe at zero. DeadMe fires death callbacks and spawns drops. Removal happens in
 * OnBehaviorEnd, via the tree's end event or directly without a tree. OnEnable revives a dead
 * avatar when reused.
 */
using BehaviorDesigner.Runtime;
using PathologicalGames;
using ShootGame.Datas;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 玩家/快递员/僵尸、伙伴受伤
/// 处理角色伤害
/// </summary>
public class DamageController : MonoBehaviour
{
    /// <summary>
    /// 伤害大小
    /// </summary>
    public GameObject HDText;

    public GameObject BloodBar;

    public Transform BloodBarLocalPos;

    /// <summary>
    /// Seconds the bar stays visible after the latest hit; each hit restarts the countdown.
    /// </summary>
    public float BloodBarDelay = 3f;

    public UIControl control;

    /// <summary>
    /// Prefab spawned in OnBehaviorEnd when UseRagdoll is set.
    /// </summary>
    public GameObject RagDoll;

    public float DeadRagDelay = 3f;

    /// <summary>
    /// 掉落扩展
    /// </summary>
    public GameObject[] DeathSpawnObjects = null;

    /// <summary>
    /// 怪物击杀时可额外扔下的物体
    /// </summary>
    public List<DamageController> DeadWithItems;

    /// <summary>
    /// 按受击次数计算死亡
    /// </summary>
    public bool UseCountDeadHit = false;

    /// <summary>
    /// 是否使用预设
    /// </summary>
    public bool UsePreset = false;

    /// <summary>
    /// 使用自己编写的布娃娃效果
    /// </summary>
    public bool UseRagdoll = false;

    /// <summary>
    /// 立即死亡
    /// </summary>
    public bool DeadImmediately = false;

    public bool UseUIEffect = true;

    public DamagePart[] DamageParts;

    /// <summary>
    /// Pool looked up in Awake; if PoolManager has no pool of this name, dead avatars are destroyed
    /// instead of despawned.
    /// </summary>
    public string SpawnPoolName = "Avatars";

    [HideInInspector]
    public BehaviorTree m_tree = null;

    [HideInInspector]
    public AvatarProperties properties = null;

    [HideInInspector]
    public AvatarController avatarCtrl = null;

    /// <summary>
    /// Created in Awake; plays hit and death sounds and updates global hit variables for this
    /// controller.
    /// </summary>
    public DmgCtrl_Part1 dmg_part1;

    /// <summary>
    /// Callbacks run with this GameObject in DeadMe. ReviveMe replaces the list, so subscribers are
    /// dropped on every revive.
    /// </summary>
    [HideInInspector]
    public List<Action<GameObject>> OnDead = null;

    private Transform PTransform;

    private Animator PAnimator;

    private bool isBloodBarShow = false;
    private float bloodBarTimer = 0f;
    private GameObject curBloodBar = null;
    private GameObject rdg = null;
    //伤害记录，此帧记录法
    private DamageConfig currConfig = null;
    //自动爆炸物体，用于调用其eventimpact
    private ExplosionObj explosion = null;
    private UIRoot uiRoot;
    private BloodAnim bloodAnim = null;
    private UISprite bloodAnimBar = null;
    private bool isInit = false;
    private AS_ActionCamera actionCamera = null;
    private bool IsInForceDeadTarget = false;
    private float TimerForceDeadTarget = 0;
    private PauseController pauseCtrl = null;
    private bool DeadByRagdoll = false;
    private SpawnPool ThisSpawnPool = null;
    private LootAwards _LootAwards;

    /// <summary>
    /// Scale captured in Awake and restored by ReviveMe in PvP, where death shrinks the avatar to
    /// _deadLocalScale instead of despawning it.
    /// </summary>
    private Vector3 _backupLocalScale;
    private Vector3 _deadLocalScale;

    public LootAwards LootAwardsCM
    {
        get
        {
            return this._LootAwards;
        }
    }

    void Awake()
    {
        PTransform = gameObject.transform;
        PAnimator = gameObject.GetComponent<Animator>();
        properties = GetComponent<AvatarProperties>();
        avatarCtrl = GetComponent<AvatarController>();
        m_tree = GetComponent<BehaviorTree>();
        // Pausing when disabled and restarting when enabled lets a pooled avatar resume its tree
        // on reuse; the tree's end event drives removal after death.
        if (m_tree)
        {
            m_tree.PauseWhenDisabled = true;
            m_tree.StartWhenEnabled = true;
            m_tree.OnBehaviorEnd += OnBehaviorEnd;
        }
        explosion = GetComponent<ExplosionObj>();
        pauseCtrl = GetComponent<PauseController>();
        ThisSpawnPool = PoolManager.Pools.ContainsKey(SpawnPoolName) ? PoolManager.Pools[SpawnPoolName] : null;

        OnDead = new List<Action<GameObject>>();
        _LootAwards = GetComponent<LootAwards>();

        // Must follow the avatarCtrl lookup because the helper reads avatarCtrl in its
        // constructor; its isEnabled mirrors UseUIEffect.
        this.dmg_part1 = new DmgCtrl_Part1(this);
        this.dmg_part1.isEnabled = this.UseUIEffect;


        this._backupLocalScale = this.PTransform.localScale;
        this._deadLocalScale = new Vector3(0.01f, 0.01f, 0.01f);
    }
    // Use this for initialization
    void Start()
    {
        // Counter reset at start; OnDisable adds one each time the object is disabled.
        properties.CacheCount = 0;
        actionCamera = (AS_ActionCamera)FindObjectOfType(typeof(AS_ActionCamera));
    }

    void FixedUpdate()
    {

    }

    void Update()
    {
        // Initialization waits for playerInit, and until then every damage entry point returns
        // early. The frame that initializes also returns, so pausing starts on the next frame.
        if (!isInit)
        {
            if (GameSystem.instance.playerInit)
            {
                uiRoot = FindObjectOfType<UIRoot>();
                control = UIControl.instance;
                if (BloodBarLocalPos == null)
                {
                    BloodBarLocalPos = transform.FindChild(AvatarProperties.AVATAR_HEAD_PATH + "/BloodBarPos");
                }
                isInit = true;
            }
            return;
        }

        if (pauseCtrl)
        {
            // Living avatars are paused while the action camera is in action; dead ones are never
            // paused here.
            pauseCtrl.Pause = GameSystem.instance.actionCam.InAction && !properties.isDead;
        }
    }

    /// <summary>
    /// 激活时复活
    /// </summary>
    void OnEnable()
    {
        // Re-enabling, as a pool does on reuse, resets and revives an avatar that was dead.
        if (properties.isDead)
        {
            if (avatarCtrl)
            {
                avatarCtrl.ResetAvatar();
            }
            ReviveMe();
        }
    }

    void OnDisable()
    {
        currConfig = null;
        properties.CacheCount++;
        if (curBloodBar)
        {
            curBloodBar.SetActive(false);
        }
    }

    void OnDestroy()
    {
        currConfig = null;
        if (curBloodBar)
        {
            GameObject.DestroyObject(curBloodBar);
        }
    }

    /// <summary>
    /// 血条更新
    /// </summary>
    void LateUpdate()
    {
        // The bar hides when its timer expires, when the current camera is not tagged MainCamera,
        // or when the head point lies behind the camera.
        if (MainUI._instance.isInit && isBloodBarShow)
        {
            if (Time.time >= bloodBarTimer)
            {
                HideBloodBar();
            }
            else
            {
                if (!GameSystem.instance.CurrentCamera.CameraBase || GameSystem.instance.CurrentCamera.CameraBase.tag != "MainCamera")
                {
                    HideBloodBar();
                    return;
                }
                //将目标位置转换成屏幕坐标
                Vector3 barPos = GameSystem.instance.CurrentCamera.CameraBase.WorldToScreenPoint(BloodBarLocalPos.position);
                if (barPos.z >= 0)//保证目标在摄像机前
                {
                    //BloodBar目标坐标
                    Vector3 v3 = curBloodBar.transform.localPosition;
                    // Converts screen pixels to UI units. Example: activeHeight 640 on a
                    // 1280-pixel screen gives temp 0.5; with width 1920, barPos.x 900 gives 900 -
                    // 960 - 40 = -100, scaled to -50. The Y offset grows with field of view: fov
                    // 40 adds 5 / 0.5 = 10 pixels before the same scaling.
                    float temp = (float)uiRoot.activeHeight / (float)Screen.height;
                    //BloodBar目标坐标X
                    v3.x = barPos.x - Screen.width / 2 - 20 / temp;
                    //BloodBar目标坐标Y
                    v3.y = barPos.y - Screen.height / 2 + (GameSystem.instance.CurrentCamera.CameraBase.fieldOfView / 8) / temp;
                    v3.x = v3.x * temp;
                    v3.y = v3.y * temp;
                    curBloodBar.transform.localPosition = v3;	//重新设置位置
                    //血量
                    float realHp = properties.hp / properties.maxHp;

                    // Fill tracks hp / maxHp every frame and is clamped at 0, so overkill never
                    // shows a negative fill.
                    if (bloodAnimBar && realHp != bloodAnimBar.fillAmount)
                    {
                        bloodAnimBar.fillAmount = Mathf.Max(0f, realHp);
                    }
                }
                else
                {
                    HideBloodBar();
                }
            }
        }

        // Runs every frame, even while the bar is hidden.
        if (this.dmg_part1 != null)
        {
            this.dmg_part1.Update();
        }
    }

    //是否即将死亡
    public bool IsDeadHit(float damage)
    {
        // True when this damage would bring hp to zero or below, so 100 hp and 100 damage counts
        // as a killing hit.
        return properties.hp - damage <= 0f;
    }

    public void DamageFromAutoExplosion(DamageConfig dmg)
    {
        // Unlike ReceiveDamage, there is no friend check, no kill counting and no part1 hit
        // handling here.
        if (properties.isDead || !isInit)
        {
            return;
        }
        //与上次攻击目标相同则跳过此次伤害。  防止同时多次碰撞多个collider接受多次重复伤害
        if (currConfig != null && dmg.Base == currConfig.Base)
        {
            return;
        }
        // The stored config is replaced only by a hit from a different Base or by
        // OnPerformDamageZombie3, and is cleared in OnDisable and OnDestroy. Until then, further
        // hits whose Base matches it are skipped.
        currConfig = dmg;
        float hurt = dmg.Damage;

        dealDamage(hurt);
    }

    /// <summary>
    /// 导弹伤害
    /// </summary>
    /// <param name="dmg"></param>
    public void DamageFromGrenade(DamageConfig dmg)
    {
        // Grenade hits take exactly the same path as any other DamageConfig.
        ReceiveDamage(dmg);
    }

    public void ReceiveDamage(DamageConfig dmg)
    {
        if (properties.isDead || !isInit)
        {
            return;
        }

        // Friendly hits, judged by the tags of the attacker's Base and of this object, are ignored
        // entirely.
        if (!PVPUtils.IsFriendByTag(dmg.Base.tag, this.tag))
        {
            //与上次攻击目标相同则跳过此次伤害。  防止多次同时碰撞多个collider接受了多次重复的伤害
            if (currConfig != null && dmg.Base == currConfig.Base)
            {
                return;
            }
            currConfig = dmg;
            float hurt = dmg.Damage;

            dealDamage(hurt);
            // The player's kill of an enemy (his shot, grenade or airstrike) is a kill of the day (daily tasks).
            if (properties.isDead && dmg.Base.tag == GameTagMask.LocalPlayer && tag == GameTagMask.Enemy)
            {
                SaveLoad.JSSL++;
                SaveLoad.SaveJSSL();
            }

            // Called after dealDamage, so the helper sees isDead already set when this hit was
            // lethal.
            this.dmg_part1.ReciveDamage(dmg);

            if (GameConst.IsPvP && properties.isDead)
            {
                // Local player kills report killer ID 0. Other kills take the ID from the Sender's
                // AvatarProperties, or 0 if it has none. Nothing is reported without a Sender.
                if (dmg.Base.tag == "LocalPlayer")
                {
                    MainUI._instance.OnPvPKillCount(0, this.properties.ID);
                }
                else
                {
                    GameObject dBase = dmg.Sender;
                    if (dBase != null)
                    {
                        int killerID = 0;
                        int deadID = 0;
                        AvatarProperties sp = dBase.GetComponent<AvatarProperties>();
                        if (sp != null)
                        {
                            killerID = sp.ID;
                        }
                        deadID = this.properties.ID;
                        MainUI._instance.OnPvPKillCount(killerID, deadID);
                    }
                }
            }
        }
    }

    public void Damage(vp_DamageInfo dmg)
    {
        if (this.properties.isDead || !isInit)
        {
            return;
        }

        // These hits get the friend check but no duplicate filter. The killer is found through the
        // vp_Shooter on OriginalSource and its Root; without a shooter, no PvP kill is reported.
        if (!PVPUtils.IsFriendByTag(dmg.OriginalSource.tag, this.tag))
        {

            float hurt = dmg.Damage;
            dealDamage(hurt);

            this.dmg_part1.ReciveDamage(dmg);

            if (GameConst.IsPvP && properties.isDead)
            {
                vp_Shooter shooter = dmg.OriginalSource.GetComponent<vp_Shooter>();
                if (shooter != null)
                {
                    int killerID = 0;
                    int deadID = 0;
                    AvatarProperties sp = shooter.Root.GetComponent<AvatarProperties>();
                    if (sp != null)
                    {
                        killerID = sp.ID;
                    }
                    deadID = this.properties.ID;
                    MainUI._instance.OnPvPKillCount(killerID, deadID);
                }
            }
        }
    }

    public void OnPerformDamageZombie3(DamageConfig dmg)
    {
        if (properties.isDead || !isInit)
        {
            return;
        }

        // Skips both the friend check and the duplicate filter, but still records the config,
        // which OnBehaviorEnd uses to push the ragdoll.
        currConfig = dmg;
        float hurt = dmg.Damage;

        dealDamage(hurt);

    }

    /// <summary>
    /// 怪物受击，发声音提示
    /// </summary>
    private void OnSound()
    {
        // Invoked by name from DmgCtrl_Part1 after a delay, so renaming it breaks that call.
        // Integer Random.Range excludes its upper bound, giving indices 26 to 29. hp is checked
        // when the sound fires, not when the hit landed.
        int index = UnityEngine.Random.Range(26, 30);
        if (this.properties.hp > 0)
        {
            Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[index], PlayerController.instance.gameObject.transform.position, 1, base.transform, 1);
        }
    }

    private void OnSound2()
    {
        // Integer range gives indices 30 to 32.
        int index = UnityEngine.Random.Range(30, 33);
        if (this.properties.hp > 0)
        {
            Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[index], PlayerController.instance.gameObject.transform.position, 1, base.transform, 1);
        }
    }


    private void dealDamage(float damage)
    {
        // Immune hits stop here: no tree event, no bar update and no hp change.
        if (this.IsNoHit)
        {
            return;
        }

        if (m_tree)
        {
            m_tree.SendEvent("ReciveDamage");
        }

        ShowBloodBar();

        // Runs before hp is lowered: it plays the fraction lost before this hit and sets the fill
        // to the value after it. With maxHp 100, hp 80 and damage 30, it plays 0.2 and fills 0.5.
        if (isBloodBarShow)              //血条动画
        {
            var v1 = curBloodBar.GetComponent<BloodAnim>();
            v1.PlayBloodAnim((properties.maxHp - properties.hp) / properties.maxHp, 4);
            v1.FG.GetComponentsInChildren<UISprite>(true)[0].fillAmount = Mathf.Max(0f, ((properties.hp - damage) / properties.maxHp));

        }

        // In hit-count mode each hit removes one from hitcount whatever its size, and hp is left
        // unchanged.
        if (!UseCountDeadHit)
        {
            //Take off health  拿掉健康
            this.properties.hp -= damage;
            if (this.properties.hp <= 0)
            {
                this.DeadMe();
            }
        }
        else
        {
            this.properties.hitcount -= 1;
            if (this.properties.hitcount <= 0)
            {
                this.DeadMe();
            }
        }
    }

    /// <summary>
    /// 激活血条
    /// </summary>
    public void ShowBloodBar()
    {
        // Needs initialization plus the bar, damage-text and anchor references; HDText is only
        // checked here.
        if (properties.isDead || !isInit || BloodBar == null || HDText == null || BloodBarLocalPos == null)
        {
            return;
        }

        if (!GameSystem.instance.CurrentCamera.CameraBase || GameSystem.instance.CurrentCamera.CameraBase.tag != "MainCamera")
        {
            return;
        }
        //当前时间 = 当前游戏运行时间
        bloodBarTimer = Time.time + BloodBarDelay;
        if (!isBloodBarShow)              //如果血条未显示
        {
            // The bar object is spawned once, parented to the main UI and kept for reuse;
            // OnDisable hides it and OnDestroy destroys it.
            if (!curBloodBar)//生成血条
            {
                curBloodBar = Spawner.Spawn(BloodBar);
                curBloodBar.transform.parent = control.mainUI.transform;
                curBloodBar.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            if (!bloodAnimBar)
            {
                var t = curBloodBar.GetComponent<BloodAnim>();

                // 初始化
                if (t)
                {
                    t.NameLabel.text = properties.name;
                    bloodAnimBar = t.FG.GetComponentsInChildren<UISprite>(true)[0];
                }
            }
            curBloodBar.SetActive(true);
            //将人物的位置转换为屏幕坐标
            Camera mainCamera = GameSystem.instance.CurrentCamera.CameraBase;
            Vector2 pos = mainCamera.WorldToScreenPoint(BloodBarLocalPos.position);
            // Initial placement only; LateUpdate recomputes the position every frame with UI
            // scaling.
            curBloodBar.transform.localPosition = new Vector3(pos.x - Screen.width / 2 - 20, pos.y - Screen.height / 2 + 45 * (8 / mainCamera.fieldOfView), 0);
            isBloodBarShow = true;      //血条已经显示
        }
    }

    public void HideBloodBar()
    {
        if (curBloodBar)
        {
            curBloodBar.SetActive(false);
            isBloodBarShow = false;
        }
    }

    /// <summary>
    /// Subscribed to the tree's end event in Awake, and called directly by DeadMe when there is no
    /// tree. The removal step at the end runs on every call, whether or not the avatar is dead.
    /// </summary>
    void OnBehaviorEnd()
    {
        //玩家死亡时，生成ragdoll
        if (properties.isDead && this.UseRagdoll == true)
        {
            // rdg allows only one ragdoll per life; ReviveMe clears it.
            if (rdg == null & RagDoll != null)
            {
                DeadByRagdoll = true;
                rdg = Spawner.Spawn(RagDoll, PTransform.position, PTransform.rotation);
                Utils.CopyTransformsRecurse(PTransform, rdg);
                var ragdollCtrl = rdg.GetComponent<RagDollController>();
                //施加一个力
                if (ragdollCtrl && currConfig != null)
                {
                    // Explosions push the spine bone; other hits push the bone whose collider was
                    // hit, using the hit's power and direction.
                    string part = currConfig.IsExplosion ? "Bip001 Spine1" : currConfig.collider.name;
                    ragdollCtrl.ForceTargetByName(part, currConfig.Power, currConfig.Dir, true);
                }
            }
        }

        // In PvP the object is kept and shrunk. Otherwise it returns to its pool if it was spawned
        // from it, or is destroyed.
        if (GameConst.IsPvP)
        {
            this.transform.localScale = this._deadLocalScale;
        }
        else if (ThisSpawnPool && ThisSpawnPool.IsSpawned(PTransform))
        {
            ThisSpawnPool.Despawn(PTransform);
        }
        else
        {
            Spawner.Destroy(gameObject, true);
        }
    }

    public void ReviveMe()
    {
        this.rdg = null;
        DeadByRagdoll = false;

        //分别初始化基层值  血量  集中射一枪打死的话  被攻击次数应为1
        this.properties.hp = this.properties.maxHp;
        this.properties.hitcount = this.properties.maxHitcount;
        this.properties.isDead = false;

        this.OnDead = new List<Action<GameObject>>();

        //行为树真正的复活方法 先去除状态 再开启行为树
        if (this.m_tree != null)
        {
            this.m_tree.SetVariableValueSafe("IsDead", false);
            // Revival leaves the tree's IsNoHit true, so IsNoHit blocks damage until that variable
            // goes false.
            this.m_tree.SetVariableValueSafe("IsNoHit", true);
            this.m_tree.EnableBehavior();
        }

        if (this.PAnimator != null)
        {
            //设置动画参数
            this.PAnimator.SetBool("IsDead", false);
        }

        if (GameConst.IsPvP)
        {
            this.transform.localScale = this._backupLocalScale;
        }
    }

    public void DeadMe()
    {
        this.dmg_part1.DeadMe();

        //状态设置 改变状态信息
        this.properties.isDead = true;

        // The global down actions are shared, so their first parameter is pointed at this object
        // right before they execute.
        for (int i = 0, imax = GameConst.EnemyDownActions.Count; i < imax; i++)
        {
            GameConst.EnemyDownActions[i].parameters[0] = new EventDelegate.Parameter(gameObject);
        }

        EventDelegate.Execute(GameConst.EnemyDownActions);

        //死亡委托
        if (this.OnDead.Count > 0)
        {
            for (int i = 0, imax = this.OnDead.Count; i < imax; i++)
            {
                this.OnDead[i](this.gameObject);
            }
        }

        //隐藏血条
        HideBloodBar();

        //设置行为树参数
        if (this.m_tree != null)
        {
            this.m_tree.SetVariableValueSafe("IsDead", true);
            this.m_tree.SetVariableValueSafe("UseRagdoll", this.UseRagdoll);
        }

        //检测是否是炸弹   是则进行爆炸反应impactReaction
        if (this.explosion != null)
        {
            this.explosion.impactReaction();

        }

        //死后掉落生成
        GameObject DeathSpawnObject = null;
        // Each non-null entry is spawned at this position and rotation, then sent this transform
        // as its source through the SetSource event.
        for (int i = 0, imax = DeathSpawnObjects.Length; i < imax; i++)
        {
            DeathSpawnObject = DeathSpawnObjects[i];//死亡生成物体
            //默认是没有的null
            if (DeathSpawnObject != null)
            {
                //设置生成物体的属性  若生成任务则设置任务状态
                GameObject t = Spawner.Spawn(DeathSpawnObject, this.PTransform.position, this.PTransform.rotation);
                vp_TargetEvent<Transform>.Send(t.transform, "SetSource", this.PTransform);
            }
        }

        // Linked controllers die with this one. Because isDead is set above, before this loop, two
        // controllers that list each other do not recurse forever.
        for (int i = 0, imax = DeadWithItems.Count; i < imax; i++)
        {
            if (DeadWithItems[i] != null && !DeadWithItems[i].properties.isDead)
            {
                DeadWithItems[i].DeadMe();
            }
        }

        // Without a tree nothing else would call OnBehaviorEnd, so it is called directly; with a
        // tree, removal waits for the tree to end.
        if (DeadImmediately)
        {
            Spawner.Destroy(gameObject, true);
        }
        else if (!m_tree)
        {
            OnBehaviorEnd();
        }
    }

    /// <summary>
    /// True when the tree's IsNoHit variable is true or the properties flag isNoHurt is set.
    /// Without a tree, or without that variable, only isNoHurt counts.
    /// </summary>
    public bool IsNoHit
    {
        get
        {
            if (this.m_tree == null)
            {
                return this.properties.isNoHurt;
            }
            SharedVariable var = this.m_tree.GetVariable("IsNoHit");
            if (var == null)
            {
                return this.properties.isNoHurt;
            }
            return (bool)var.GetValue() || this.properties.isNoHurt;
        }
    }
}
