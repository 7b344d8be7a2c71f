/*
 * Plays boss sound clips at the boss's transform, indexing bossSound by position. Start registers
 * behaviour-tree events: Boss1Shout whenever a tree exists, and skill start and stop for enemy
 * type 301. Update plays the death sound once, plays the battle-start sound once when the global
 * WaveBattleStart turns true, and, for type 302, repeats bossSound[6] while kai1 is nonzero.
 * OnBoss2dun and OnBoss2dun2 drive that repeat through the shared kai1 field.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
public class BossSoundManger : MonoBehaviour
{
	public AudioClip[] bossSound;
	private float timedown;
	/// <summary>
	/// Repeat state for type 302: 0 is off, 1 means play on the next frame, 2 means waiting out the
	/// 1.5 s gap.
	/// </summary>
	private int kai1;
	/// <summary>
	/// Latches once the death sound has played.
	/// </summary>
	private bool kai2;
	private BehaviorTree m_tree;
	/// <summary>
	/// Enemy type from EnemyController; 301, 302 and 304 each switch on extra behaviour.
	/// </summary>
	private int thistype;
	/// <summary>
	/// AudioSource returned for the type 301 skill sound, kept so that Boss1Shoot2 can destroy it.
	/// </summary>
	private AudioSource thisAudio;
	private void Start()
	{
		m_tree = base.gameObject.GetComponent<BehaviorTree>();
		if (m_tree)
		{
			m_tree.RegisterEvent("Boss1Shout", new System.Action(this.OnBoss1Shout));
		}
		this.thistype = base.gameObject.GetComponent<EnemyController>().enemyType;
		if (this.thistype == 301)
		{
			m_tree.RegisterEvent("Boss1SkillStart", new System.Action(Boss1Shoot1));
			m_tree.RegisterEvent("Boss1SkillStop", new System.Action(Boss1Shoot2));
		}
		this.thisavatar = base.gameObject.GetComponent<AvatarProperties>();
		AiStart = base.GetComponent<BehaviorTree>();
	}
	private void Boss1Shoot1()
	{
		// This is the only call here that passes true as the last argument.
		thisAudio = Utils.PlaySoundAtPosition(bossSound[3], Vector3.zero, 1f, this.transform, 1, true);
	}
	private void Boss1Shoot2()
	{
		MonoBehaviour.Destroy(thisAudio);
	}
	private void OnBoss4Go()
	{

	}
	private void OnBoss4Go2()
	{
		Utils.PlaySoundAtPosition(bossSound[0], Vector3.zero, 1f, this.transform, 1, false);
	}
	private void OnBoss4Claw()
	{
		Utils.PlaySoundAtPosition(bossSound[3], Vector3.zero, 1f, this.transform, 1, false);
	}
	private void OnBoss4Qiu()
	{
		Utils.PlaySoundAtPosition(bossSound[4], Vector3.zero, 1f, this.transform, 1, false);
	}
	private void OnBoss4Tu()
	{
		Utils.PlaySoundAtPosition(bossSound[5], Vector3.zero, 1f, this.transform, 1, false);
	}
	private void Update()
	{
		if (!kai2)
		{
			if (base.gameObject != null && this.thisavatar != null)
			{
				if (thisavatar.isDead)
				{
					kai2 = true;
					Utils.PlaySoundAtPosition(bossSound[2], Vector3.zero, 1f, this.transform, 1, false);
				}
			}
		}
		if (this.thistype == 302)
		{
			if (this.kai1 == 1)
			{
				// Switching to 2 here lets the block below start timing on this same frame.
				this.kai1 = 2;
				Utils.PlaySoundAtPosition(bossSound[6], Vector3.zero, 1f, this.transform, 1, false);
			}
			if (this.kai1 == 2)
			{
				this.timedown += Time.deltaTime;
				// The timer exceeds 1.5 s, then resets and returns to 1, so the clip replays
				// roughly every 1.5 s until kai1 is set to 0.
				if (this.timedown > 1.5f)
				{
					this.timedown = 0;
					this.kai1 = 1;
				}
			}
		}
		// The global variable is polled every frame until it reads true, then atStart stops
		// further checks.
		if (!atStart)
		{
			if ((bool)GlobalVariables.Instance.GetVariable("WaveBattleStart").GetValue() == true)
			{
				atStart = true;
				Utils.PlaySoundAtPosition(bossSound[1], Vector3.zero, 1f, this.transform, 1, false);
				if (this.thistype == 304)
				{
					// Invoke looks the method up by its name string, so renaming OnBoss4Go2
					// silently stops this sound.
					Invoke("OnBoss4Go2", 3f);
				}
			}
		}
	}
	private bool atStart;
	private AvatarProperties thisavatar;
	private BehaviorTree AiStart;
	public void OnBossStart()
	{
	}
	//第一个boss
	private void OnBoss1Shout()
	{
		Utils.PlaySoundAtPosition(bossSound[0], Vector3.zero, 0.7f, this.transform, 1, false);
	}

	private void OnBoss2SkillStart()
	{
		Utils.PlaySoundAtPosition(bossSound[7], Vector3.zero, 1f, this.transform, 1, false);
		// Plays the second sound 0.5 s later; the string must match OnBoss2killStart2 exactly.
		Invoke("OnBoss2killStart2",0.5f);
	}
	private void OnBoss2killStart2()
	{
		Utils.PlaySoundAtPosition(bossSound[4],Vector3.zero, 1f, this.transform, 1, false);
	}
	private void OnBoss2Call()
	{
		Utils.PlaySoundAtPosition(bossSound[5], Vector3.zero, 1f, this.transform, 1, false);
	}
	private void OnBossFei()
	{
		Utils.PlaySoundAtPosition(bossSound[7], Vector3.zero, 1f, this.transform, 1, false);
	}
	private void OnBoss2di()
	{
		Utils.PlaySoundAtPosition(bossSound[3], Vector3.zero, 1f, this.transform, 1, false);
	}

	private void OnBoss2dun()
	{
        // Starts the repeating bossSound[6] loop in Update, which runs only for type 302.
        kai1 = 1;
	}
    private void OnBoss2dun2()
	{
        kai1 = 0;
	}
}
