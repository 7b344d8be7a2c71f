/*
 * Holds one row of the award table that AwardDate reads: the award name and count plus per-box
 * draw weights and a group value, as plain get/set properties with no logic.
 */
using UnityEngine;

public class AwardAttribute : MonoBehaviour {
    
    private int id;
    private string award;
    private int num;

    /// <summary>
    /// Box1 to Box4 are relative draw weights for the four box tiers. GetBoxMax sums the chosen
    /// one, and a weight of 0 means the row is never drawn from that box.
    /// </summary>
    private int box1;
    private int box2;
    private int box3;
    private int box4;

    private int phz;

    //ID
    public int ID {
        get { return id; }
        set { id = value; }
    }
    //奖励名称
    public string Award {
        get { return award; }
        set { award = value; }
    }
    //数量
    public int Num {
        get { return num; }
        set { num = value; }
    }
    //青铜箱概率
    public int Box1 {
        get { return box1; }
        set { box1 = value; }
    }
    //白银箱
    public int Box2 {
        get { return box2; }
        set { box2 = value; }
    }
    //黄金箱
    public int Box3 {
        get { return box3; }
        set { box3 = value; }
    }
    //终极箱
    public int Box4 {
        get { return box4; }
        set { box4 = value; }
    }

    //屏蔽组
    public int PHZ {
        get { return phz; }
        set { phz = value; }
    }
}
