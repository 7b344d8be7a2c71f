/*
 * Plain data holder for one level's settings: number, name, challenge power, four scene fields and
 * three targets, each with a goal and a count. Every property is a bare get and set over its
 * private field with no checks, so any value, null strings included, is accepted.
 */
using UnityEngine;

public class  GkInv
{
    //基本信息
    private int gkNumber;
    private string gkNname;
    private int gkZdl;
    private string gkScram1;
    private string gkScram2;
    private int gkScram3;
    private string gkScram4;

    //每个关卡对应的目标，下面的1是目标种类 2是目标进度 3是目标个数
    private string gkTarget1;
    private string gkTarget2;
    private string gkTarget3;
    /// <summary>
    /// Goal1 to Goal3 and Num1 to Num3 pair with GkTarget1 to GkTarget3 by digit; the class itself
    /// does not link them.
    /// </summary>
    private int goal1;
    private int goal2;
    private int goal3;
    private int num1;
    private int num2;
    private int num3;
    

    //关卡序列号
    public int GkNumber
    {
        // GkButton.SetNum compares this with saved progress to choose the open or closed sprite,
        // and a value of 1 always triggers OnPress there.
        get { return gkNumber; }
        set { gkNumber = value; }
    }

    //关卡名字
    public string GkNname
    {
        get { return gkNname; }
        set { gkNname = value; }
    }

    //挑战力
    public int GkZdl
    {
        get { return gkZdl; }
        set { gkZdl = value; }
    }

    //场景1
    public string GkScram1
    {
        get { return gkScram1; }
        set { gkScram1 = value; }
    }

    //场景2
    public string GkScram2
    {
        get { return gkScram2; }
        set { gkScram2 = value; }
    }

    //场景3
    public int GkScram3
    {
        get { return gkScram3; }
        set { gkScram3 = value; }
    }

    public string GkScram4
    {
        get { return gkScram4; }
        set { gkScram4 = value; }
    }

    //任务一
    public string GkTarget1
    {
        get { return gkTarget1; }
        set { gkTarget1 = value; }
    }

    //任务二
    public string GkTarget2
    {
        get { return gkTarget2; }
        set { gkTarget2 = value; }
    }

    //任务三
    public string GkTarget3
    {
        get { return gkTarget3; }
        set { gkTarget3 = value; }
    }


    public int Goal1
    {
        get { return goal1; }
        set { goal1 = value; }
    }


    public int Goal2
    {
        get { return goal2; }
        set { goal2 = value; }
    }


    public int Goal3
    {
        get { return goal3; }
        set { goal3 = value; }
    }


    public int Num1
    {
        get { return num1; }
        set { num1 = value; }
    }


    public int Num2
    {
        get { return num2; }
        set { num2 = value; }
    }


    public int Num3
    {
        get { return num3; }
        set { num3 = value; }
    }
    
}
