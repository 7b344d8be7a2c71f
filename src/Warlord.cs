/*
 * Holds a character's stats as private fields. Each field is exposed through a get/set property
 * with no checks or derived values, so callers read and write the values directly.
 */
using UnityEngine;

public class Warlord {
	string name;
	string genre;
	/// <summary>
	/// hp and hpT are separate fields; no property links one value to the other.
	/// </summary>
	int hp,hpT;
	int damage,damageT;
	/// <summary>
	/// stratZdl through endGi are declared in one int list, and each has its own property below.
	/// </summary>
	int stratZdl,
 		hlT,
 		endZdl,
 		endSmz,
 		endGi;
	/// <summary>
	/// The timing, crit and speed values are floats, while the counters are ints.
	/// </summary>
	float hdtime,crit,speed;
	int dj;
	float jzd;
	float hzl;
	int nowJX;
	UILabel damage2,hp2,gold,xp;
	public string Name{
		get {return name;}
		set {name = value;}
	}
	public string Genre{
		get {return genre;}
		set {genre = value;}
	}
	public int Hp{
		get {return hp;}
		set {hp = value;}
	}
	public int HpT{
		get {return hpT;}
		set {hpT = value;}
	}
	public int Damage{
		get {return damage;}
		set {damage = value;}
	}
	public int DamageT{
		get {return damageT;}
		set {damageT = value;}
	}
	public int StratZdl{
		get {return stratZdl;}
		set {stratZdl = value;}
	}
	public int HlT{
		get {return hlT;}
		set {hlT = value;}
	}
	public int EndZdl{
		get {return endZdl;}
		set {endZdl = value;}
	}
	public int EndSmz{
		get {return endSmz;}
		set {endSmz = value;}
	}
	public int EndGi{
		get {return endGi;}
		set {endGi = value;}
	}
	public float Hdtime{
		get {return hdtime;}
		set {hdtime = value;}
	}
	public float Crit{
		get {return crit;}
		set {crit = value;}
	}
	public float Speed{
		get {return speed;}
		set {speed = value;}
	}
	public int Dj{
		get {return dj;}
		set {dj = value;}
	}
	public float Jzd{
		get {return jzd;}
		set {jzd = value;}
	}
	public float Hzl{
		get {return hzl;}
		set {hzl = value;}
	}
	public int NowJX{
		get {return nowJX;}
		set {nowJX = value;}
	}
}
