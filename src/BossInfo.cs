/*
 * Plain data holder for one boss: ID, name, title, level map, firing mode, main weapon drop,
 * diamond drop rate, hit points, attack and defence, exposed as get/set properties with no
 * validation or logic.
 */
using UnityEngine;

/// <summary>
/// Not a MonoBehaviour, so instances are created with new rather than attached to GameObjects.
/// </summary>
public class BossInfo{

    //npcID
    private int id;
    //名称
    private string name;
    //称号
    private string grade;
    //对应关卡地图
    private int map;
    //开火方式
    private int fire;
    //主要掉落武器
    private int weapon;
    //钻石掉率
    private int diamond;
    //生命值
    private int hp;
    //攻击力
    private int atk;
    //防御力
    private int def;
    public int ID
    {
        get { return id; } set { id = value; }
    }
    public string Name
    {
        get { return name; } set { name = value; }
    }
    public string Grade
    {
        get { return grade; } set { grade = value; }
    }
    public int Map
    {
        get { return map; } set { map = value; }
    }
    public int Fire
    {
        get { return fire; }set { fire = value; }
    }
    public int Weapon
    {
        get { return weapon; } set { weapon = value; }
    }
    public int Diamond
    {
        get { return diamond; } set { diamond = value; }
    }
    public int HP
    {
        get { return hp; } set { hp = value; }
    }
    public int ATK
    {
        get { return atk; } set { atk = value; }
    }
    public int DEF
    {
        get { return def; } set { def = value; }
    }
}
