/*
 * Lazily loads the "NewData/CustomsGroupData" table and exposes each row's part, unit and spacing
 * columns as typed values by row Id. Integer columns use int.Parse and the spacing and special
 * columns use float.Parse, so an empty or malformed cell throws.
 */
using UnityEngine;

public class CustomsGroupData : NewIData 
{
	static CustomsGroupData instance = null;      // 定义instance
	private CustomsGroupData () {
		InitData ("NewData/CustomsGroupData");
	}

	public static CustomsGroupData Instance{
		get { 
			if (instance == null) {
				instance = new CustomsGroupData ();
			}
			return instance; 
		}
	} 

	public void RefreshData()
	{
		InitData ("NewData/CustomsGroupData");
	}

	public int GetPartId(int Id)
	{
		return int.Parse(GetProperty("PartId", Id).ToString());
	}
	public int GetPartHard(int Id)
	{
		return int.Parse(GetProperty("PartHard", Id).ToString());
	}
	public int GetUnitId(int Id)
	{
		return int.Parse(GetProperty("UnitId", Id).ToString());
	}
	public int GetUnitType (int Id)
	{
		return int.Parse(GetProperty("UnitType", Id).ToString());
	}
	public int GetUnitWay (int Id)
	{
		return int.Parse(GetProperty("UnitWay", Id).ToString());
	}
	public float GetSpaceLeast(int Id)
	{
		return float.Parse(GetProperty("SpaceLeast", Id).ToString());
	}
	public float GetSpaceMost (int Id)
	{
		return float.Parse(GetProperty("SpaceMost", Id).ToString());
	}
	public int GetLevitate(int Id)
	{
		return int.Parse(GetProperty("Levitate", Id).ToString());
	}
	public float GetUnitSpecial(int Id)
	{
		return float.Parse(GetProperty("UnitSpecial", Id).ToString());
	}
    
    /// <summary>
    /// Reads the "ItemId" column.
    /// </summary>
    public int GetFixedItemId(int Id)
    {
        return int.Parse(GetProperty("ItemId", Id).ToString());
    }
}
