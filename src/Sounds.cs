using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using System.Collections.Generic;
using ShootGame.Datas.Equip;
using ShootGame.Datas.Weapon;

/// <summary>
/// Scene-wide bank of clips picked at random. Instance points at whichever Sounds ran Awake last.
/// </summary>
public class Sounds : MonoBehaviour {
	public static Sounds Instance;

    /// <summary>
    /// The footsteps concrete.
    /// </summary>
    public AudioClip[] FootstepsConcrete = null; // The FootstepsConcrete sound array. 步行 地面

    /// <summary>
    /// The footsteps dirty.
    /// </summary>
    public AudioClip[] FootstepsDirty = null; // The FootstepsDirty sound array.

    /// <summary>
    /// The footsteps forest.
    /// </summary>
    public AudioClip[] FootstepsForest = null; // The FootstepsForest sound array. 步伐 森林

    /// <summary>
    /// The footsteps gravel.
    /// </summary>
    public AudioClip[] FootstepsGravel = null; // The FootstepsGravel sound array. 步伐 砾 步伐 鹅卵石

    /// <summary>
    /// The footsteps metal.
    /// </summary>
    public AudioClip[] FootstepsMetal = null; // The FootstepsMetal sound array. 步伐 金属

    /// <summary>
    /// The footsteps wood.
    /// </summary>
    public AudioClip[] FootstepsWood = null; // The FootstepsWood sound array. 步伐 木

    /// <summary>
    /// The weapon knife.
    /// </summary>
    public AudioClip[] WeaponKnifeWhoosh = null; // The WeaponKnifeWhoosh sound array.

    /// <summary>
    /// 射击声音
    /// </summary>
    public AudioClip[] WeaponShootFX = null;

    /// <summary>
    /// 击中混凝土声音
    /// </summary>
    public AudioClip[] HitConcrete = null;

    /// <summary>
    /// 击中木头
    /// </summary>
    public AudioClip[] HitWood = null;

    /// <summary>
    /// 击中沙砾
    /// </summary>
    public AudioClip[] HitGravel = null;

    /// <summary>
    /// 击中金属
    /// </summary>
    public AudioClip[] HitMetal = null;

    /// <summary>
    /// 击中人体
    /// </summary>
    public AudioClip[] HitBody = null;

    /// <summary>
    /// 玩家受击音效
    /// </summary>
    public AudioClip[] PlayerPainSound = null;

    /// <summary>
    /// 闪避
    /// </summary>
    public AudioClip PlayerDodge;

    static Dictionary<string, int> sb;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 返回一个随机的音频
    /// </summary>
    /// <returns></returns>
    public AudioClip SelectRandomFxAudio()
    {
        AudioClip clip = null;
        // Returns null when WeaponShootFX is empty, so callers must handle a null clip. The int
        // overload of Random.Range excludes the max, so the index is always 0..Length-1.
        if (WeaponShootFX.Length > 0)
        {
            clip = WeaponShootFX[UnityEngine.Random.Range(0, WeaponShootFX.Length)];
        }
        return clip;
    }

    /// <summary>
    /// 击中目标音效
    /// </summary>
    /// <returns></returns>
    public AudioClip SelectHitAudio(string HitTag)
    {
        AudioClip clip = null;
        // Tags must match exactly. "Body" and "Enemy" both draw from HitBody. Any other tag, or an
        // empty array for the tag, returns null.
        switch (HitTag)
        {
            case "Concrete":
                if (HitConcrete.Length > 0)
                {
                    clip = HitConcrete[UnityEngine.Random.Range(0, HitConcrete.Length)];
                }
                break;
            case "Wood":
                if (HitWood.Length > 0)
                {
                    clip = HitWood[UnityEngine.Random.Range(0, HitWood.Length)];
                }
                break;
            case "Metal":
                if (HitMetal.Length > 0)
                {
                    clip = HitMetal[UnityEngine.Random.Range(0, HitMetal.Length)];
                }
                break;
            case "Gravel":
                if (HitGravel.Length > 0)
                {
                    clip = HitGravel[UnityEngine.Random.Range(0, HitGravel.Length)];
                }
                break;
            case "Body":
                if (HitBody.Length > 0)
                {
                    clip = HitBody[UnityEngine.Random.Range(0, HitBody.Length)];
                }
                break;
            case "Enemy":
                if (HitBody.Length > 0)
                {
                    clip = HitBody[UnityEngine.Random.Range(0, HitBody.Length)];
                }
                break;
            default:
                break;
        }

        return clip;
    }
}
