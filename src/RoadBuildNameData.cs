/*
 * Reads the road and building prefab-name table through NewIData and turns a theme id and road
 * type into a prefab name. The singleton loads the table on first access, and RefreshData reloads
 * it. Rows are numbered from 1, so both lookups scan every row, split the matching row's semicolon
 * list and take entry roadType-1.
 */
using System.Collections.Generic;
using UnityEngine;
public class RoadBuildNameData : NewIData
{
	private static RoadBuildNameData instance;
	private RoadBuildNameData ()
	{
			

		InitData ("NewData/RoadBuildNameData");
	}

	public static RoadBuildNameData Instance {
		get {
			if (instance == null) {
				instance = new RoadBuildNameData ();
			}
			return instance;
		}
	}

	public void RefreshData ()
	{
		InitData ("NewData/RoadBuildNameData");
	}
	//SubjectId;RoadNameList;BuildNameList

	public int GetSubjectId (int id)
	{
			
		return int.Parse(GetProperty ("SubjectId", id));
	}
	public string GetRoadNameList (int id)
	{

		return GetProperty ("RoadNameList", id);

	}
	public string GetBuildNameList (int id)
	{

		return GetProperty ("BuildNameList", id);

	}

	/// <summary>
	/// Types 8 and 9 return fixed names without reading the table. If more than one row has the
	/// subject id, the last one wins. A type outside the list gives an empty string: for "a;b;c",
	/// type 2 gives "b" and type 4 gives "".
	/// </summary>
	public  string GetRoadPrefabName(int subjectId,int roadType){
		if (roadType == 8) {
			return "Straight1to2";
		}else if (roadType == 9) {
			return "Straight2to1";
		}
		string prefabName = string.Empty;
		for(int i=0; i< GetDataRow(); i++){
			if (GetSubjectId (i + 1) == subjectId) {
				 List<string> tempList=  ConvertTool.StringToAnyTypeList<string> (GetRoadNameList (i + 1),';');
				if (roadType > 0 && roadType <= tempList.Count) {
					prefabName=tempList [roadType-1];
				}
			}
		}
		return prefabName;
	}
	public  string GetBuildPrefabName(int subjectId,int roadType){
		string prefabName = string.Empty;
		for(int i=0; i< GetDataRow(); i++){
			if (GetSubjectId (i + 1) == subjectId) {
				List<string> tempList=  ConvertTool.StringToAnyTypeList<string> (GetBuildNameList (i + 1),';');
				if (roadType > 0 && roadType <= tempList.Count) {
					string tempS=tempList [roadType-1];
					// A pipe-separated entry is picked at random only when the draw from 0..99 is
					// 25 or less, about one time in four. The first variant is forced while
					// flying, while plane items exist, during the run guide, or within the first
					// 100 distance.
					if (tempS.Contains ("|")) {
//					[0]:high [1]:low
						List<string> tempSList= ConvertTool.StringToAnyTypeList<string> (tempS,'|');
						int roll=UnityEngine.Random.Range(0,100);
						if (roll <= 25) {
							prefabName = tempSList [UnityEngine.Random.Range(0, tempSList.Count)];
							if (PlayerController.Instance.isFlying 
								|| ItemsCreateManager.Instance.HasPlaneItems()
                                || NoviceGuideManager.Instance.InRunGuide ()
								|| MonoSingletonBase<GameData>.Instance.m_RunDistance <=100) {
								prefabName = tempSList [0];
							}
						} else {
							prefabName = tempSList [0];
						}

					} else {
						prefabName = tempList [roadType - 1];
					}
				}
			}
		}
		return prefabName;
	}
}
