/*
 * Plays a timed chest-opening sequence on this object. Update adds up the time since activation
 * and switches child objects on and off at fixed marks. ShowUpdate writes the reward into the
 * static GetTS arrays in the same way TurnoverManger.OnToRewards does, so the "TS" instance shown
 * at 2.15 s has a reward set.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using SimpleJSON;

public class WeapTXManger : MonoBehaviour {
	public static WeapTXManger _instance;
    GameObject weapon;
    float time;
    GameObject weaponAudio;
    GameObject weaponDiban;
    GameObject weaponBao;
    GameObject weaponAward;
    GameObject weaponSprite;
    UILabel name;
    UISprite show;

    void Awake() {
		_instance = this;
        weapon = gameObject;
        weaponAudio = weapon.transform.Find("tx/audio").gameObject;
        weaponDiban = weapon.transform.Find("tx/baoxiang/diban").gameObject;
        weaponBao = weapon.transform.Find("tx/baoxiang/baoxiang").gameObject;
        weaponAward = NGUITools.AddChild(gameObject, Resources.Load("TS") as GameObject);
        weaponSprite = weapon.transform.Find("tx/Sprite").gameObject;
    }
    public void ShowUpdate(int _number, string _name)
    {
        // Zeroes all five GetTS counts so that only slot 0 carries this reward.
        for (int i = 0; i < 5; i++)
        {
            GetTS.num[i] = 0;
        }
        GetTS.type[0] = _name;
        GetTS.num[0] = _number;
    }
    void Update() {
        // Marks: audio at 1.5 s, chest hidden at 1.865 s, award shown at 2.15 s, and the tx group
        // hidden at 2.3 s. Time is only ever raised, so once it reaches 2.4 the sequence doesn't
        // replay.
        if (weapon.activeSelf && time<2.4f)
        {
            time += Time.deltaTime;
            if (time> 1.5f)
            {
                weaponAudio.SetActive(true);
            }
            if (time>1.865f)
            {
                weaponDiban.SetActive(false);
                weaponBao.SetActive(false);
            }
            if (time > 2.15f)
            {
                weaponAward.SetActive(true);
                weaponSprite.SetActive(false);
            }
            if (time > 2.3f)
            {
                weaponAudio.SetActive(false);
                weaponSprite.transform.parent.gameObject.SetActive(false);
                // Clamping to 2.4 fails the loop guard, ending the per-frame work.
                time = 2.4f;
            }
        }
    }
}
