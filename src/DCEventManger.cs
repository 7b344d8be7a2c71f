/*
 * Collects gameplay counters in static fields while a level is played and reports them with
 * GameUtils.DCEvent_OnEvent under ids shaped like "metric-level". OnDCEvent reports item usage.
 * OnSuccessDCEvent and OnFailDCEvent report the level result and the end-of-level values, then
 * zero every counter. GKUsePeople holds one flag per level and metric, mirrored in PlayerPrefs, so
 * that the odd-numbered first-use event is sent only once per level per device. Each entry point
 * loads the flags for the level and sets GKNumber before any reporter runs, because the reporters
 * read both.
 */
using UnityEngine;
using LoaderLib;

public static class DCEventManger
{

	/// <summary>
	/// Current level index and the first index into GKUsePeople, so it must be between 0 and 149.
	/// </summary>
	public static int GKNumber = 0;
	/// <summary>
	/// 150 levels by 20 flags; this class uses columns 0 to 10.
	/// </summary>
	public static int[,] GKUsePeople = new int[150,20];

	public static int Recsurenumber = 0;//救助次数
	public static int Timenumber = 0;//时空使用次数
	public static int Medikitnumber = 0;//医疗格使用次数
	public static int Grenadesnumber = 0;//手榴弹次数
	public static int Suppressnumber = 0;//消灭犯罪火光
	public static int BUYSuppressnumber = 0;//钱买消灭火星
	public static int StreakpeopleS = 0;//连续救助成功同一个关卡的逃难者
	public static int StreaknumberS = 0;//连续救助成功同一个关卡的总数
	public static int SurplusPlayerLevels = 0;//成功过关或失败结束时，剩余生命罐数量
	public static float SurplusHP = 0;//成功过关或失败结束时，逃难者生命
	public static int EndRIF = 0;//结束时，当前周围环境灼热度
	public static int EndSNI = 0;//结束是照顾的伤员火光密度和
	public static int EndRIFNumber = 0;//当前火点数量
	public static int EndSNINumber = 0;//火点总数

	/// <summary>
	/// For level 12 and column 3 the key is "12GKUsePeople3". It always writes 1, so a flag is
	/// never cleared.
	/// </summary>
	public static void SaveGKUsePeople(int i,int j)
	{
		PlayerPrefs.SetInt(i.ToString()+"GKUsePeople"+j.ToString(),1);
	}

	/// <summary>
	/// Loads only the row for _GkN. Keys never saved read as 0 through PlayerPrefs.GetInt's
	/// default.
	/// </summary>
	public static void LoadGKUsePeople(int _GkN)
	{
		for(int i = 0;i< GKUsePeople.GetLength(1);i++)
		{
			GKUsePeople[_GkN,i] = PlayerPrefs.GetInt(_GkN.ToString()+"GKUsePeople"+i.ToString());
		}
	}

	public static void OnDCEvent( int _GkNumber)
	{
		// When Level_Z is 0, nothing is reported and the counters are left untouched.
		if (ButtonClick.Level_Z == 0)
			return;
		LoadGKUsePeople(_GkNumber);

		GKNumber =_GkNumber;

		OnRecsurenumber ();
		OnTimenumber ();
		OnMedikitnumber ();
		OnGrenadesnumber ();
		OnSuppressnumber ();
		OnBUYSuppressnumber ();
	}

	public static void OnSuccessDCEvent( int _GkNumber)
	{

		if (ButtonClick.Level_Z == 0)
			{
					// When Level_Z is 0, the wave index picks "72-A", "72-B" or "72-C". Any other
					// index reports nothing, yet the counters are still zeroed below.
					switch(GameConst.showWaveIndex)
				{
					case 1:
						
						GameUtils.DCLevels_complete("72-A");
						
						break;
					case 2:
						
						GameUtils.DCLevels_complete("72-B");
						
						break;
					case 3:
						
						GameUtils.DCLevels_complete("72-C");
						
						break;
				}	

			}
		else
		{
			LoadGKUsePeople (_GkNumber);

			GKNumber = _GkNumber;

			// Boss levels are offset by 100. A paid boss with GKNumber 105 reports "76-5", an
			// unpaid one reports "74-5", and non-boss level 12 reports "72-12".
			if (!SaveLoad.isBoss) {
					
					GameUtils.DCLevels_complete("72-" + GKNumber.ToString ());
			} else if (SaveLoad.isPay) {

					GameUtils.DCLevels_complete ("76-" + (GKNumber-100).ToString ());
			} else {

					GameUtils.DCLevels_complete ("74-" + (GKNumber-100).ToString ());
			}

			// Each reporter sends and zeroes its own value. Usage counters are not sent on this
			// path and are only discarded by the reset block.
			OnSuccessRIFNumber ();
			OnSuccessSNINumber ();
			OnSuccessnumber ();
			OnSuccessPlayerLevels ();
			OnSuccessHP ();
			OnSuccessRIF ();
			OnSuccessSNI ();
			OnStreakS ();
		}



		// Zeroes every counter so the next level starts from nothing, in both branches.
		int f = 0;
		Timenumber = f;
		SurplusPlayerLevels = f;
		Suppressnumber = f;
		StreakpeopleS = f;
		StreaknumberS = f;
		Recsurenumber = f;
		Medikitnumber= f;
		Grenadesnumber = f;
		EndSNINumber = f;
		EndSNI = f;
		EndRIFNumber = f;
		EndRIF = f;
		BUYSuppressnumber = f;
		SurplusHP = 0;

	
	}

	public static void OnFailDCEvent(int  _GkNumber)
	{
		if (ButtonClick.Level_Z == 0)
		{
			switch(GameConst.showWaveIndex)
			{
			case 1:
				
				GameUtils.DCLevels_fail("72-A");
				
				break;
			case 2:
				
				GameUtils.DCLevels_fail("72-B");
				
				break;
			case 3:
				
				GameUtils.DCLevels_fail("72-C");
				
				break;
			}	
			
		}
		else
		{
			// Same lookup and id scheme as the success path, with fail events in place of complete
			// events.
			LoadGKUsePeople (_GkNumber);

			GKNumber = _GkNumber;
				
				if (!SaveLoad.isBoss) {
					
					GameUtils.DCLevels_fail("72-" + GKNumber.ToString ());
				} else if (SaveLoad.isPay) {
					
					GameUtils.DCLevels_fail ("76-" + (GKNumber-100).ToString ());
				} else {
					
					GameUtils.DCLevels_fail ("74-" + (GKNumber-100).ToString ());
				}
			
			OnFailRIFNumber ();
			OnFailSNINumber ();
			OnFailnumber ();
			OnFailPlayerLevels ();
			OnFailHP ();
			OnFailRIF ();
			OnFailSNI ();
			OnStreakF ();
		}
		int f = 0;
		Timenumber = f;
		SurplusPlayerLevels = f;
		Suppressnumber = f;
		StreakpeopleS = f;
		StreaknumberS = f;
		Recsurenumber = f;
		Medikitnumber= f;
		Grenadesnumber = f;
		EndSNINumber = f;
		EndSNI = f;
		EndRIFNumber = f;
		EndRIF = f;
		BUYSuppressnumber = f;
		SurplusHP = 0;
	}

	/// <summary>
	/// Sends the count under "2-level"; for 3 uses on level 7 that is "2-7" with "3". The first
	/// time ever on that level it also sets column 0, saves it and sends "1-7" with "1". The
	/// counter is zeroed whether or not anything was sent.
	/// </summary>
	public static void OnRecsurenumber()
	{
		if(Recsurenumber!=0)
		{
			GameUtils.DCEvent_OnEvent("2-"+GKNumber,Recsurenumber.ToString());

			if(GKUsePeople[GKNumber,0] ==0)
			{
				GKUsePeople[GKNumber,0]=1;

				SaveGKUsePeople(GKNumber,0);

				GameUtils.DCEvent_OnEvent("1-"+GKNumber,"1");
			}


		}
		Recsurenumber = 0;
	}

	/// <summary>
	/// Same pattern using column 1 and ids 4 and 3.
	/// </summary>
	public static void OnTimenumber()
	{
		if(Timenumber!=0)
		{
			GameUtils.DCEvent_OnEvent("4-"+GKNumber,Timenumber.ToString());

			if(GKUsePeople[GKNumber,1] ==0)
			{
				GKUsePeople[GKNumber,1]=1;
				
				SaveGKUsePeople(GKNumber,1);
				
				GameUtils.DCEvent_OnEvent("3-"+GKNumber,"1");
			}


		}
		Timenumber = 0;
	}

	/// <summary>
	/// Column 2, ids 6 and 5.
	/// </summary>
	public static void OnMedikitnumber()
	{
		if(Medikitnumber!=0)
		{
			GameUtils.DCEvent_OnEvent("6-"+GKNumber,Medikitnumber.ToString());

			if(GKUsePeople[GKNumber,2] ==0)
			{
				GKUsePeople[GKNumber,2]=1;
				
				SaveGKUsePeople(GKNumber,2);
				
				GameUtils.DCEvent_OnEvent("5-"+GKNumber,"1");
			}

		}
		Medikitnumber = 0;
	}

	/// <summary>
	/// Column 3, ids 8 and 7.
	/// </summary>
	public static void OnGrenadesnumber()
	{
		if(Grenadesnumber!=0)
		{
			GameUtils.DCEvent_OnEvent("8-"+GKNumber,Grenadesnumber.ToString());

			if(GKUsePeople[GKNumber,3] ==0)
			{
				GKUsePeople[GKNumber,3]=1;
				
				SaveGKUsePeople(GKNumber,3);
				
				GameUtils.DCEvent_OnEvent("7-"+GKNumber,"1");
			}
		}
		Grenadesnumber = 0;
	}

	/// <summary>
	/// Column 4, ids 14 and 13.
	/// </summary>
	public static void OnSuppressnumber()
	{
		if(Suppressnumber!=0)
		{
			GameUtils.DCEvent_OnEvent("14-"+GKNumber,Suppressnumber.ToString());

			if(GKUsePeople[GKNumber,4] ==0)
			{
				GKUsePeople[GKNumber,4]=1;
				
				SaveGKUsePeople(GKNumber,4);
				
				GameUtils.DCEvent_OnEvent("13-"+GKNumber,"1");
			}
		}
		Suppressnumber = 0;
	}

	/// <summary>
	/// Column 5, ids 16 and 15.
	/// </summary>
	public static void OnBUYSuppressnumber()
	{
		if(BUYSuppressnumber!=0)
		{
			GameUtils.DCEvent_OnEvent("16-"+GKNumber,BUYSuppressnumber.ToString());

			if(GKUsePeople[GKNumber,5] ==0)
			{
				GKUsePeople[GKNumber,5]=1;
				
				SaveGKUsePeople(GKNumber,5);
				
				GameUtils.DCEvent_OnEvent("15-"+GKNumber,"1");
			}
		}
		BUYSuppressnumber = 0;
	}

	/// <summary>
	/// Sent on every success, with no counter. Column 6 guards the one-time id 31.
	/// </summary>
	public static void OnSuccessnumber()
	{
			GameUtils.DCEvent_OnEvent("32-"+GKNumber,"1");

			if(GKUsePeople[GKNumber,6] ==0)
			{
				GKUsePeople[GKNumber,6]=1;
				
				SaveGKUsePeople(GKNumber,6);
				
				GameUtils.DCEvent_OnEvent("31-"+GKNumber,"1");
			}
		
	}

	/// <summary>
	/// Sent on every failure. Column 7 guards the one-time id 33.
	/// </summary>
	public static void OnFailnumber()
	{
		GameUtils.DCEvent_OnEvent("34-"+GKNumber,"1");

		if(GKUsePeople[GKNumber,7] ==0)
		{
			GKUsePeople[GKNumber,7]=1;
			
			SaveGKUsePeople(GKNumber,7);
			
			GameUtils.DCEvent_OnEvent("33-"+GKNumber,"1");
		}
	}

	/// <summary>
	/// Same count and one-time pattern as the other reporters, using columns 8, 9 and 10 across
	/// these three methods.
	/// </summary>
	public static void OnEndPeopleNumber1()
	{
			GameUtils.DCEvent_OnEvent("56-"+GKNumber,"1");

			if(GKUsePeople[GKNumber,8] ==0)
			{
				GKUsePeople[GKNumber,8]=1;
				
				SaveGKUsePeople(GKNumber,8);
				
				GameUtils.DCEvent_OnEvent("55-"+GKNumber,"1");
			}
	}

	public static void OnEndPeopleNumber2()
	{
		GameUtils.DCEvent_OnEvent("54-"+GKNumber,"1");
		
		if(GKUsePeople[GKNumber,9] ==0)
		{
			GKUsePeople[GKNumber,9]=1;
			
			SaveGKUsePeople(GKNumber,9);
			
			GameUtils.DCEvent_OnEvent("53-"+GKNumber,"1");
		}
	}

	public static void OnEndPeopleNumber3()
	{
		GameUtils.DCEvent_OnEvent("52-"+GKNumber,"1");
		
		if(GKUsePeople[GKNumber,10] ==0)
		{
			GKUsePeople[GKNumber,10]=1;
			
			SaveGKUsePeople(GKNumber,10);
			
			GameUtils.DCEvent_OnEvent("51-"+GKNumber,"1");
		}
	}

	/// <summary>
	/// Both streak values are sent even when they are zero. Failure uses ids 38 and 36 instead.
	/// </summary>
	public static void OnStreakS()
	{
			GameUtils.DCEvent_OnEvent("37-"+GKNumber,StreakpeopleS.ToString());
			
			GameUtils.DCEvent_OnEvent("35-"+GKNumber,StreaknumberS.ToString());
			
			StreakpeopleS = 0;	
			
			StreaknumberS = 0;
	}

	public static void OnStreakF()
	{
		GameUtils.DCEvent_OnEvent("38-"+GKNumber,StreakpeopleS.ToString());
		
		GameUtils.DCEvent_OnEvent("36-"+GKNumber,StreaknumberS.ToString());
		
		StreakpeopleS = 0;	

		StreaknumberS = 0;
	}

	/// <summary>
	/// The end-of-level reporters come in pairs with the success id odd and the fail id one higher:
	/// 39/40, 41/42, 43/44, 45/46, 47/48 and 49/50.
	/// </summary>
	public static void OnSuccessPlayerLevels()
	{
		GameUtils.DCEvent_OnEvent("39-"+GKNumber,SurplusPlayerLevels.ToString());

		SurplusPlayerLevels = 0;
	}

	public static void OnFailPlayerLevels()
	{
		GameUtils.DCEvent_OnEvent("40-"+GKNumber,SurplusPlayerLevels.ToString());
		
		SurplusPlayerLevels = 0;
	}

	/// <summary>
	/// SurplusHP is a float, so it is sent with the default float-to-string formatting.
	/// </summary>
	public static void OnSuccessHP()
	{
		GameUtils.DCEvent_OnEvent("41-"+GKNumber,SurplusHP.ToString());
		
		SurplusHP = 0;
	}

	public static void OnFailHP()
	{
		GameUtils.DCEvent_OnEvent("42-"+GKNumber,SurplusHP.ToString());
		
		SurplusHP = 0;
	}

	public static void OnSuccessRIF()
	{

		GameUtils.DCEvent_OnEvent("43-"+GKNumber,EndRIF.ToString());
			
		EndRIF = 0;
	}

	public static void OnFailRIF()
	{
	
		GameUtils.DCEvent_OnEvent("44-"+GKNumber,EndRIF.ToString());

		EndRIF = 0;
	}

	public static void OnSuccessSNI()
	{
		GameUtils.DCEvent_OnEvent("45-"+GKNumber,EndSNI.ToString());

		EndSNI = 0;
	}

	public static void OnFailSNI()
	{

		GameUtils.DCEvent_OnEvent("46-"+GKNumber,EndSNI.ToString());

		EndSNI = 0;
	}

	public static void OnSuccessRIFNumber()
	{
		GameUtils.DCEvent_OnEvent("47-"+GKNumber,EndRIFNumber.ToString());
		
		EndRIFNumber = 0;
	}
	
	public static void OnFailRIFNumber()
	{
		
		GameUtils.DCEvent_OnEvent("48-"+GKNumber,EndRIFNumber.ToString());
		
		EndRIFNumber = 0;
	}
	
	public static void OnSuccessSNINumber()
	{
		GameUtils.DCEvent_OnEvent("49-"+GKNumber,EndSNINumber.ToString());
		
		EndSNINumber = 0;
	}
	
	public static void OnFailSNINumber()
	{
		
		GameUtils.DCEvent_OnEvent("50-"+GKNumber,EndSNINumber.ToString());
		
		EndSNINumber = 0;
	}
}
