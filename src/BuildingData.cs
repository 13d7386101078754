/*
 * Lazily loads the "NewData/BuildingData" table once and maps its rows to Building objects.
 * GetBuilding splits the Words cell on ';' into a list, and SetBuilding writes the id, the name
 * and the rejoined words back to the same row. RefreshData reloads the table.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingData : NewIData
{
    static BuildingData instance = null;      // 定义instance
    private BuildingData()
    {
        InitData("NewData/BuildingData");
    }
    public static BuildingData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BuildingData();
            }
            return instance;
        }
    }
    public void RefreshData()
    {
        InitData("NewData/BuildingData");
    }

    public Building GetBuilding(int id)
    {
        // A new Building is built on every call, so edits only reach the table through
        // SetBuilding.
        Building building = new Building();
        building.id = id;
        building.name = GetProperty("Name", id);
        string s = GetProperty("Words", id);
        List<string> words = ConvertTool.StringToAnyTypeList<string>(s, ';');
        building.words = words;
        return building;
    }

    public void SetBuilding(int id, Building building)
    {
        SetProperty("Id", id, building.id.ToString());
        SetProperty("Name", id, building.name.ToString());
        SetProperty("Words", id, ConvertTool.AnyTypeListToString(building.words, ";"));
    }
}
