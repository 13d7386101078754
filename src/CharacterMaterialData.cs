/*
 * Lazily loads the "NewData/CharacterMaterialData" table once and reads a row's material id from
 * the Mid column and its name; GetMaterialId throws if Mid is not an integer.
 */
using UnityEngine;

public class CharacterMaterialData : NewIData
{
    static CharacterMaterialData instance = null;      // 定义instance
    CharacterMaterialData()
    {
        InitData("NewData/CharacterMaterialData");
    }

    public static CharacterMaterialData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CharacterMaterialData();
            }
            return instance;
        }
    }

    public void RefreshData()
    {
        InitData("NewData/CharacterMaterialData");
    }



    public int GetMaterialId(int Id)
    {
        return int.Parse(GetProperty("Mid",Id).ToString());
    }

    public string GetJiafeiRoleName(int Id)
    {
        return GetProperty("Name", Id).ToString();
    }

}
