/*
 * Holds a table of four AI stat rows and returns the row for the current league. GetCurrentAiStat
 * builds the table on first use through SetStatlist. It then indexes the table with the league
 * value cast to int, so that value must be 0 to 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class AiCharStatFactory:Singleton<AiCharStatFactory> {
	bool isStatlistSetting = false;
	public enum STAT_MAX
	{
		KNOLEDGE=3,
		SPEED=5,
		STAMINA=5,
		CONCENTRATION=5
	}

	public List<AiCharStat> charstatlists = new List<AiCharStat>();

	public static new AiCharStatFactory Instance {
		get {
			return (AiCharStatFactory)mInstance;
		}
		set {
			mInstance = value;
		}
	}
	public AiCharStat GetCurrentAiStat()
	{

		if (charstatlists.Count == 0) {
			SetStatlist();
		}

		int selectno= (int)	_KW_.Mng_Data.instance.GetLeague();
		return charstatlists[selectno];
	}
	public void SetStatlist()
	{
		 // The flag stops a second call from appending another four rows.
		 if (!isStatlistSetting) {
			// The fields are set without new, so tempstat is a value type: each Add stores a copy,
			// and reusing it for the next row leaves earlier rows unchanged.
			AiCharStat tempstat;
			
			tempstat.knowledgeleve=0;
			tempstat.speedlevel=1;
			tempstat.staminalevel=1;
			tempstat.concentrationlevel=0;
			charstatlists.Add(tempstat);

			tempstat.knowledgeleve=1;
			tempstat.speedlevel=2;
			tempstat.staminalevel=2;
			tempstat.concentrationlevel=1;
			charstatlists.Add(tempstat);

			tempstat.knowledgeleve=2;
			tempstat.speedlevel=3;
			tempstat.staminalevel=3;
			tempstat.concentrationlevel=2;
			charstatlists.Add(tempstat);

			tempstat.knowledgeleve=2;
			tempstat.speedlevel=4;
			tempstat.staminalevel=4;
			tempstat.concentrationlevel=4;
			charstatlists.Add(tempstat);

			isStatlistSetting = true;
		}

	}
}
