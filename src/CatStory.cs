/*
 * Lazily loads the "NewData/CatStory" table once and reads each row's cat id and story word; CatId
 * throws if the Id cell is not an integer.
 */
using UnityEngine;

public class CatStory : NewIData
{
    public static CatStory instance = null;      // 定义instance
    private CatStory()
    {
        InitData("NewData/CatStory");
    }
    public static CatStory Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CatStory();
            }
            return instance;
        }
    }

    public void RefreshData()
    {
        InitData("NewData/CatStory");
    }
    public int CatId(int Id)
    {
        return int.Parse(GetProperty("Id", Id).ToString());
    }
    public string CatWord(int Id)
    {
        return GetProperty("Word", Id).ToString();
    }


}
