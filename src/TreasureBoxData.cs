/*
 * Reads treasure-box reward rows, using the TBType value as the row id, and returns them as TB
 * objects.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
public class TreasureBoxData : NewIData
{
	private static TreasureBoxData instance;
	private TreasureBoxData ()
	{
			

		InitData ("NewData/TreasureBoxData");
	}

	public static TreasureBoxData Instance {
		get {
			if (instance == null) {
				instance = new TreasureBoxData ();
			}
			return instance;
		}
	}

	public void RefreshData ()
	{
		InitData ("NewData/TreasureBoxData");
	}
	public TB GetTB(TBType type)
	{
		TB tb = new TB();
		tb.gemNum = int.Parse (GetProperty ("GetGemNum", (int)type).ToString());
		tb.time = int.Parse (GetProperty ("NeedTime", (int)type).ToString());
		tb.matNum = int.Parse (GetProperty ("GetMatNum", (int)type).ToString());
		string str = GetProperty ("GetCoinNum", (int)type).ToString();
		// GetCoinNum must hold "min;max". If the cell has no second part, indexing strs[1] throws
		// IndexOutOfRangeException.
		string[] strs = str.Split (';');
		int min = int.Parse(strs [0]);
		int max = int.Parse(strs [1]);
		tb.coinNumMin = min;
		tb.coinNumMax = max;
		tb.path = GetProperty ("Path", (int)type).ToString();
		tb.name = GetProperty ("TBName", (int)type).ToString();
		// PropChance is parsed as a float, and the other numbers as ints.
		tb.getPropChance = float.Parse(GetProperty ("PropChance", (int)type));
		tb.OpenCoin = int.Parse(GetProperty ("OpenCoin", (int)type).ToString());
		return tb;
	}
	 public string GetPath(TBType type)
	{
		return GetProperty ("Path", (int)type).ToString();
	}
}

/// <summary>
/// Pairs a box type with its start-time string and a UI Text reference.
/// </summary>
public class HangonTBData{

	public TBType type;
	public string beginTime;
	public Text NeedDaiBi;
}
/// <summary>
/// One parsed row of the box table, filled by GetTB.
/// </summary>
public class TB{
	public string name;
	public int time;
	public int gemNum;
	public int matNum;
	public int coinNumMax;
	public int coinNumMin;
	public string path;
	public float getPropChance;
	public int OpenCoin;
}
