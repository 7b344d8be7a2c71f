using System;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The save: every value of the player's progress as a static field, kept in PlayerPrefs under the
/// field's own name ("gold"; arrays "name" + index, rows "name" + row + "_" + col), except the keys
/// that the game reads itself: "<id>Weapon<col>", "TSGKNumber<i>", "TSXDNumber<i>", "Sex", "Spl",
/// "shopSeeNum", "shopSeeNumJinBi". Callers change a field, then call its SaveX. It sits on a root
/// object kept over scene loads; Awake loads everything and runs the daily resets on a new day.
/// </summary>
public class SaveLoad : MonoBehaviour
{
	public static SaveLoad _instance;

	// Currencies and items (energy: 6 a level).
	public static int gold, diamond, chip, SDJ, energy, Medikit, Grenades, Airstrike;
	public static int AddDiamond;									// diamonds ever bought: VIP and rebates

	// Daily-task counters: bought / used grenades, medkits, airstrikes; gold and diamonds spent;
	// challenges, sweeps, kills, head shots, seconds online; claimed tasks.
	public static int GMSL, GMYL, GMHL, SYSL, SYYL, SYHL, XHJB, XHZS, TZGK, SDGK, JSSL, BTSL, EveryTimeOnline;
	public static int[] dayTask = new int[10];

	// Weapons: ids 1-18, arrays by id-1. weapon columns 0-5 part levels, 6 ResetNum, 7 owned.
	public static int[,] weapon = new int[18, 8];
	public static int[] weaponStar = new int[18];
	public static int[] weaponDebris = new int[18];
	public static string[] weaponName = new string[18];
	public static int useWeapon1, useWeapon2, handWeapon, backWeapon, haveAssaultMaxID, haveSniperMaxID;
	public static int[] assaultLevel = new int[6];
	public static int[] sniperLevel = new int[6];
	public static int[] equip = new int[4];							// helmet, gloves, armour, boots
	public static int[] giftInfo = new int[5];						// one-time packs bought

	// Profile: sex 1 male / 2 female (0 none yet), role slots 2 created / 1 gift.
	public static int sex, txNum, LV, Exp;
	public static string roleName;
	public static int[] role = new int[2];
	public static bool isSelectRole;
	public static int LevelHP = 100, InitHP = 1000;					// HP = LV * LevelHP + InitHP

	// Campaign and tutorial (guide -2 new player, 26 done).
	public static int guide, Levels_NowGKStart, Levels_NowGKStart1;
	public static int[,] Xingxing = new int[64, 3];
	public static int[,] Xingxing1 = new int[64, 3];
	public static int[] ZJaward = new int[10];
	public static int[] TSGKNumber = new int[5];
	public static int[] TSXDNumber = new int[4];
	public static int[] GuideOpenPeople = new int[3];
	public static bool isDifficulty, TSGK, Again;
	public static int IsOneFail, LSSL, interfaceJump, isCJ, isSD, isLimitStar, isOpenEquip, isOpenOldPlayer;

	// Boss.
	public static bool isBoss, isPay;
	public static int isOpenBoss;
	public static int[] bossMode = new int[4];
	public static int[] BossOpenTime = new int[4];

	// PvP and crates.
	public static bool isPK, isPKwin;
	public static int PKLevel, CompetitivePoints, PvPNumber, PvPSuccess, PvPFail;
	public static int CarePackage1, CarePackage2, BoxDrop, BoxOpenTime;

	// Sign-in, VIP, cards; month / day / Minute are the last date stamp.
	public static int month, day, Minute;
	static int year, hour, second;
	public static int lxqd, NowLX, YQ, NowSign, AddUpSign, SevenDaySign;
	public static int[] SignInGiftGet = new int[3];
	public static string LastGetTime;
	public static int vipNum, YLQVIP, isGetVipAward;
	public static int[] buyLQ = new int[8];
	public static int GetWeekCardNum, IsGetTodayWeekCard, GetMonthCardNum, IsGetTodayMonthCard;

	// Shop, ads and carrier (OperatorID, isSMS, TelecomVersions, isShow30, seeBnState come from native).
	public static int OperatorID = -1, SureNumber, isSMS, ADTypeShop;
	public static string TelecomVersions = "";
	public static bool isShow30 = true, ADSCool, VUCool;
	public static string[] Determineandpurchase = { "确定", "购买" };
	public static int[] seeBnState = new int[12];
	public static int shopSeeNum, shopSeeNumJinBi;
	public static int ADResurg, ResurgenceOne, TimeBuyOne, luckyCS, ADSNumber, VUNumber, Turnoverpattern;
	public static string CDKey;

	// Options and analytics.
	public static float Spl;
	public static int IsSight, IsAutoRecoveryHP;
	public static int[,] StatisticsPeople = new int[12, 64];

	void Awake()
	{
		_instance = this;
		Load();
	}

	/// <summary> Reads the whole save (defaults for a new player), then runs the new-day resets. </summary>
	public static void Load()
	{
		gold = Get("gold", 5000); diamond = Get("diamond", 100); chip = Get("chip", 5); SDJ = Get("SDJ", 5);
		energy = Get("energy", 30); Medikit = Get("Medikit", 2); Grenades = Get("Grenades", 2); Airstrike = Get("Airstrike", 1);
		AddDiamond = Get("AddDiamond", 0);

		GMSL = Get("GMSL", 0); GMYL = Get("GMYL", 0); GMHL = Get("GMHL", 0);
		SYSL = Get("SYSL", 0); SYYL = Get("SYYL", 0); SYHL = Get("SYHL", 0);
		XHJB = Get("XHJB", 0); XHZS = Get("XHZS", 0); TZGK = Get("TZGK", 0); SDGK = Get("SDGK", 0);
		JSSL = Get("JSSL", 0); BTSL = Get("BTSL", 0);
		EveryTimeOnline = Get("EveryTimeOnline", 0);
		LoadInts("dayTask", dayTask, 0);

		// A new player owns the first rifle (1) and the first sniper rifle (9) and carries both.
		for (int i = 0; i < 18; i++)
			for (int j = 0; j < 8; j++)
				weapon[i, j] = PlayerPrefs.GetInt((i + 1) + "Weapon" + j, j == 7 && (i == 0 || i == 8) ? 1 : 0);
		LoadWeaponTable();
		LoadInts("weaponDebris", weaponDebris, 0);
		useWeapon1 = Get("useWeapon1", 1); useWeapon2 = Get("useWeapon2", 9);
		LoadInts("equip", equip, 0);
		LoadInts("giftInfo", giftInfo, 0);

		sex = Get("Sex", 0); txNum = Get("txNum", 1); LV = Get("LV", 1); Exp = Get("Exp", 0);
		roleName = PlayerPrefs.GetString("roleName", "");
		LoadInts("role", role, 0);

		guide = Get("guide", -2);
		Levels_NowGKStart = Get("Levels_NowGKStart", 1); Levels_NowGKStart1 = Get("Levels_NowGKStart1", 1);
		LoadInts("Xingxing", Xingxing); LoadInts("Xingxing1_", Xingxing1);	// "Xingxing1" + 0 + "_0" is Xingxing's row 10
		LoadInts("ZJaward", ZJaward, 0);
		LoadInts("TSGKNumber", TSGKNumber, 3); LoadInts("TSXDNumber", TSXDNumber, 3);
		LoadInts("GuideOpenPeople", GuideOpenPeople, 0);
		IsOneFail = Get("IsOneFail", 0); isCJ = Get("isCJ", 0); isSD = Get("isSD", 0); isLimitStar = Get("isLimitStar", 0);
		isOpenEquip = Get("isOpenEquip", 0); isOpenOldPlayer = Get("isOpenOldPlayer", 0);

		isOpenBoss = Get("isOpenBoss", 0);
		LoadInts("bossMode", bossMode, 0); LoadInts("BossOpenTime", BossOpenTime, 0);

		PKLevel = Get("PKLevel", 0); PvPNumber = Get("PvPNumber", 0);
		CompetitivePoints = Get("CompetitivePoints", 0); PvPSuccess = Get("PvPSuccess", 0); PvPFail = Get("PvPFail", 0);
		isPKwin = Get("isPKwin", 0) == 1;
		CarePackage1 = Get("CarePackage1", 0); CarePackage2 = Get("CarePackage2", 0); BoxDrop = Get("BoxDrop", 1);
		BoxOpenTime = Get("BoxOpenTime", 0);

		year = Get("year", 0); month = Get("month", 0); day = Get("day", 0);
		hour = Get("hour", 0); Minute = Get("Minute", 0); second = Get("second", 0);
		lxqd = Get("lxqd", 1); NowLX = Get("NowLX", 0); YQ = Get("YQ", 0); NowSign = Get("NowSign", 0);
		AddUpSign = Get("AddUpSign", 0); SevenDaySign = Get("SevenDaySign", 0);
		LoadInts("SignInGiftGet", SignInGiftGet, 0);
		LastGetTime = PlayerPrefs.GetString("LastGetTime", "");
		vipNum = Get("vipNum", 0); YLQVIP = Get("YLQVIP", 0); isGetVipAward = Get("isGetVipAward", 0);
		LoadInts("buyLQ", buyLQ, 0);
		GetWeekCardNum = Get("GetWeekCardNum", -1); IsGetTodayWeekCard = Get("IsGetTodayWeekCard", 0);
		GetMonthCardNum = Get("GetMonthCardNum", -1); IsGetTodayMonthCard = Get("IsGetTodayMonthCard", 0);

		shopSeeNum = Get("shopSeeNum", 3); shopSeeNumJinBi = Get("shopSeeNumJinBi", 3);
		ADResurg = Get("ADResurg", 0); ResurgenceOne = Get("ResurgenceOne", 0); TimeBuyOne = Get("TimeBuyOne", 0);
		luckyCS = Get("luckyCS", 5); ADSNumber = Get("ADSNumber", 10); VUNumber = Get("VUNumber", 10);
		Turnoverpattern = Get("Turnoverpattern", 0);
		CDKey = PlayerPrefs.GetString("CDKey", "");

		Spl = PlayerPrefs.GetFloat("Spl", 1f);
		IsSight = Get("IsSight", 0); IsAutoRecoveryHP = Get("IsAutoRecoveryHP", 0);
		LoadInts("StatisticsPeople", StatisticsPeople);

		DateTime now = DateTime.Now;
		if (now.Month != month || now.Day != day)
			NewDay(now);
		// Today's sign-in stays claimed over a restart (LogoManger.UpdateShow set this, but nothing calls it).
		MrqdManger.qian = YQ != 0;
	}

	/// <summary>
	/// The resets of the first start on a new day, as LogoManger.UpdateShow and SignManger.UpdateShow
	/// would do them: the sign-in streak goes on from yesterday (capped at 5) or restarts at 1; the
	/// free sign-in, VIP daily rewards, card claims and daily tasks open again; a new month clears the
	/// sign-in calendar. Then today is stamped.
	/// </summary>
	static void NewDay(DateTime now)
	{
		DateTime yesterday = now.AddDays(-1);
		if (yesterday.Month == month && yesterday.Day == day)
		{
			lxqd = Math.Min(lxqd + 1, 5);
			if (NowLX >= 5)
				NowLX = 4;
		}
		else
		{
			lxqd = 1;
			NowLX = 0;
		}
		if (now.Month != month)
			NowSign = 0;
		YQ = 0;
		YLQVIP = 0;
		IsGetTodayWeekCard = 0;
		IsGetTodayMonthCard = 0;
		Put("lxqd", lxqd); Put("NowLX", NowLX); Put("NowSign", NowSign); Put("YQ", YQ); Put("YLQVIP", YLQVIP);
		SaveIsGetTodayWeekCard(); SaveIsGetTodayMonthCard();
		ResetDayTasks();
		ResetClaimedTasks();
		year = now.Year; month = now.Month; day = now.Day;
		Put("year", year); Put("month", month); Put("day", day);
	}

	static void ResetDayTasks()
	{
		GMSL = GMYL = GMHL = SYSL = SYYL = SYHL = XHJB = XHZS = TZGK = SDGK = JSSL = BTSL = EveryTimeOnline = 0;
		SaveGMSL(); SaveGMYL(); SaveGMHL(); SaveSYSL(); SaveSYYL(); SaveSYHL(); SaveXHJB(); SaveXHZS();
		Put("TZGK", TZGK); Put("SDGK", SDGK); SaveJSSL(); SaveBTSL(); SaveEveryTimeOnline();
	}

	static void ResetClaimedTasks()
	{
		Array.Clear(dayTask, 0, dayTask.Length);
		SaveInts("dayTask", dayTask);
	}

	/// <summary> Weapon names, and the base star of each weapon as its starting star, from the WeaponData table. </summary>
	static void LoadWeaponTable()
	{
		for (int i = 0; i < 18; i++)
		{
			weaponName[i] = "武器" + (i + 1);
			weaponStar[i] = 1;
		}
		TextAsset table = Resources.Load("WeaponData") as TextAsset;
		if (table != null)
		{
			foreach (JSONNode row in JSON.Parse(table.text).AsArray)
			{
				int i = row["ID"].AsInt - 1;
				if (i < 0 || i >= 18)
					continue;
				if (row["name"] != null)
					weaponName[i] = row["name"];
				if (row["star"].AsInt > 0)
					weaponStar[i] = row["star"].AsInt;
			}
		}
		for (int i = 0; i < 18; i++)
			weaponStar[i] = Get("weaponStar" + i, weaponStar[i]);
	}

	/// <summary> Wipes the save and starts again as a new player. </summary>
	public void OnResetTheArchive()
	{
		PlayerPrefs.DeleteAll();
		Load();
	}

	/// <summary> Daily-task progress back to zero (new day). </summary>
	public void DayTask() { ResetDayTasks(); }
	/// <summary> Daily-task rewards claimable again (new day). </summary>
	public void GetTask() { ResetClaimedTasks(); }

	static int Get(string key, int def) { return PlayerPrefs.GetInt(key, def); }
	static void Put(string key, int value) { PlayerPrefs.SetInt(key, value); }

	static void LoadInts(string key, int[] a, int def)
	{
		for (int i = 0; i < a.Length; i++)
			a[i] = PlayerPrefs.GetInt(key + i, def);
	}

	static void LoadInts(string key, int[,] a)
	{
		for (int i = 0; i < a.GetLength(0); i++)
			for (int j = 0; j < a.GetLength(1); j++)
				a[i, j] = PlayerPrefs.GetInt(key + i + "_" + j, 0);
	}

	static void SaveInts(string key, int[] a)
	{
		for (int i = 0; i < a.Length; i++)
			PlayerPrefs.SetInt(key + i, a[i]);
	}

	static void SaveRow(string key, int[,] a, int row)
	{
		for (int j = 0; j < a.GetLength(1); j++)
			PlayerPrefs.SetInt(key + row + "_" + j, a[row, j]);
	}

	// Saved through the class.
	public static void SaveGold() { Put("gold", gold); }
	public static void SaveDiamond() { Put("diamond", diamond); }
	public static void SaveChip() { Put("chip", chip); }
	public static void SaveSDJ() { Put("SDJ", SDJ); }
	public static void SaveEnergy() { Put("energy", energy); }
	public static void SaveMedikit() { Put("Medikit", Medikit); }
	public static void SaveGrenades() { Put("Grenades", Grenades); }
	public static void SaveAirstrike() { Put("Airstrike", Airstrike); }
	public static void SaveBuyDiamond() { Put("AddDiamond", AddDiamond); }
	public static void SaveGMSL() { Put("GMSL", GMSL); }
	public static void SaveGMYL() { Put("GMYL", GMYL); }
	public static void SaveGMHL() { Put("GMHL", GMHL); }
	public static void SaveSYSL() { Put("SYSL", SYSL); }
	public static void SaveSYYL() { Put("SYYL", SYYL); }
	public static void SaveSYHL() { Put("SYHL", SYHL); }
	public static void SaveXHJB() { Put("XHJB", XHJB); }
	public static void SaveXHZS() { Put("XHZS", XHZS); }
	public static void SaveJSSL() { Put("JSSL", JSSL); }
	public static void SaveBTSL() { Put("BTSL", BTSL); }
	public static void SaveEveryTimeOnline() { Put("EveryTimeOnline", EveryTimeOnline); }
	public static void SaveWeapon(int id, int col, int value) { weapon[id - 1, col] = value; Put(id + "Weapon" + col, value); }
	public static void SaveWeaponStar(int i) { Put("weaponStar" + i, weaponStar[i]); }
	public static void SaveWeaponDebris(int i) { Put("weaponDebris" + i, weaponDebris[i]); }
	public static void SaveUseWeapon1() { Put("useWeapon1", useWeapon1); }
	public static void SaveUseWeapon2() { Put("useWeapon2", useWeapon2); }
	public static void SaveEquip(int i) { Put("equip" + i, equip[i]); }
	public static void SaveGiftInfo(int i) { Put("giftInfo" + i, giftInfo[i]); }
	public static void SaveTSGKNumber(int i) { Put("TSGKNumber" + i, TSGKNumber[i]); }
	public static void SaveTSXDNumber(int i) { Put("TSXDNumber" + i, TSXDNumber[i]); }
	public static void SaveIsOneFail() { Put("IsOneFail", IsOneFail); }
	public static void SavePKLevel() { Put("PKLevel", PKLevel); }
	public static void SavePvPNumber() { Put("PvPNumber", PvPNumber); }
	public static void SaveCompetitivePoints() { Put("CompetitivePoints", CompetitivePoints); }
	public static void SavePvPSuccess() { Put("PvPSuccess", PvPSuccess); }
	public static void SavePvPFail() { Put("PvPFail", PvPFail); }
	public static void SaveIsPKwin() { Put("isPKwin", isPKwin ? 1 : 0); }
	public static void SaveIsGetTodayWeekCard() { Put("IsGetTodayWeekCard", IsGetTodayWeekCard); }
	public static void SaveIsGetTodayMonthCard() { Put("IsGetTodayMonthCard", IsGetTodayMonthCard); }
	public static void SaveADResurg() { Put("ADResurg", ADResurg); }
	public static void SaveResurgenceOne() { Put("ResurgenceOne", ResurgenceOne); }
	public static void SaveTimeBuyOne() { Put("TimeBuyOne", TimeBuyOne); }
	public static void SaveADSNumber() { Put("ADSNumber", ADSNumber); }
	public static void SaveVUNumber() { Put("VUNumber", VUNumber); }
	public static void SaveTurnoverpattern() { Put("Turnoverpattern", Turnoverpattern); }
	public static void SaveCDKey() { PlayerPrefs.SetString("CDKey", CDKey); }
	public static void SaveIsSight() { Put("IsSight", IsSight); }
	public static void SaveIsAutoRecoveryHP() { Put("IsAutoRecoveryHP", IsAutoRecoveryHP); }

	// Saved through _instance.
	public void SaveTZGK() { Put("TZGK", TZGK); }
	public void SaveSDGK() { Put("SDGK", SDGK); }
	public void SaveDayTask(int i) { Put("dayTask" + i, dayTask[i]); }
	public void SaveSex() { Put("Sex", sex); }
	public void SavePlayerName() { PlayerPrefs.SetString("roleName", roleName); }
	public void SaveTX() { Put("txNum", txNum); }
	public void SaveRole(int slot, int value) { role[slot] = value; Put("role" + slot, value); }
	public void SaveLV() { Put("LV", LV); }
	public void SaveExp() { Put("Exp", Exp); }
	public void SaveGuide() { Put("guide", guide); }
	public void SaveLevels_NowGKStart() { Put("Levels_NowGKStart", Levels_NowGKStart); }
	public void SaveLevels_NowGKStart1() { Put("Levels_NowGKStart1", Levels_NowGKStart1); }
	public void SaveXingxing(int row) { SaveRow("Xingxing", Xingxing, row); }
	public void SaveXingxing1(int row) { SaveRow("Xingxing1_", Xingxing1, row); }
	public void SaveZJaward(int i) { Put("ZJaward" + i, ZJaward[i]); }
	public void SaveIsCJ() { Put("isCJ", isCJ); }
	public void SaveIsSD() { Put("isSD", isSD); }
	public void SaveIsLimitStar() { Put("isLimitStar", isLimitStar); }
	public void SaveIsOpenEquip() { Put("isOpenEquip", isOpenEquip); }
	public void SaveIsOpenOldPlayer() { Put("isOpenOldPlayer", isOpenOldPlayer); }
	public void SaveGuideOpenPeople(int i) { Put("GuideOpenPeople" + i, GuideOpenPeople[i]); }
	public void SaveIsOpenBoss() { Put("isOpenBoss", isOpenBoss); }
	public void SaveBossMode(int i) { Put("bossMode" + i, bossMode[i]); }
	public void SaveBossOpenTime(int i) { Put("BossOpenTime" + i, BossOpenTime[i]); }
	public void SaveCarePackage1() { Put("CarePackage1", CarePackage1); }
	public void SaveCarePackage2() { Put("CarePackage2", CarePackage2); }
	public void SaveBoxDrop() { Put("BoxDrop", BoxDrop); }
	public void SaveYear() { year = DateTime.Now.Year; Put("year", year); }
	public void SaveMonth() { month = DateTime.Now.Month; Put("month", month); }
	public void SaveDay() { day = DateTime.Now.Day; Put("day", day); }
	public void SaveHour() { hour = DateTime.Now.Hour; Put("hour", hour); }
	public void SaveMinutes() { Minute = DateTime.Now.Minute; Put("Minute", Minute); }
	public void SaveSecond() { second = DateTime.Now.Second; Put("second", second); }
	public void SaveLxQd() { Put("lxqd", lxqd); }
	public void SaveNowLX() { Put("NowLX", NowLX); }
	public void SaveYQ() { Put("YQ", YQ); }
	public void SaveNowSign(int value) { NowSign = value; Put("NowSign", value); }
	public void SaveAddUpSign() { Put("AddUpSign", AddUpSign); }
	public void SaveSignInGiftGet(int i) { Put("SignInGiftGet" + i, SignInGiftGet[i]); }
	public void SaveSevenDaySign() { Put("SevenDaySign", SevenDaySign); }
	public void SaveLastGetTime() { PlayerPrefs.SetString("LastGetTime", LastGetTime); }
	public void SaveVipNum() { Put("vipNum", vipNum); }
	public void SaveYLQVIP() { Put("YLQVIP", YLQVIP); }
	public void SaveIsGetVipAward() { Put("isGetVipAward", isGetVipAward); }
	public void SaveBuyLQ(int i) { Put("buyLQ" + i, buyLQ[i]); }
	public void SaveGetWeekCardNum() { Put("GetWeekCardNum", GetWeekCardNum); }
	public void SaveGetMonthCardNum() { Put("GetMonthCardNum", GetMonthCardNum); }
	public void SaveLuckyCS() { Put("luckyCS", luckyCS); }
	public void SaveStatisticsPeople(int row, int col) { Put("StatisticsPeople" + row + "_" + col, StatisticsPeople[row, col]); }
}
