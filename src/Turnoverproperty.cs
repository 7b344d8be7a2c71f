/*
 * Holds one row of the "Turnover" table used by TurnoverManger.OnToRewards2. NumberStart to
 * NumberEnd is the inclusive amount range, and Probability is added to a running total.
 */
using UnityEngine;
using LoaderLib.Datas;
using SimpleJSON;
public class Turnoverproperty:Data
{
    public Turnoverproperty(JSONNode node) : base(node) { }
    private int _id;
    public int ID
    { set { _id = value; } get { return _id; } }
    private string _name;
    public string Name
    { set { _name = value; } get { return _name; } }
    private int _numberStart;
    public int NumberStart
    { set { _numberStart = value; } get { return _numberStart; } }
    private int _numberEnd;
    public int NumberEnd
    { set { _numberEnd = value; } get { return _numberEnd; } }
    private float _probability;
    public float Probability
    { set { _probability = value; } get { return _probability; } }
}
