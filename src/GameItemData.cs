//道具
public class GameItemData : NewIData
{
    private static GameItemData instance;
    private GameItemData ( )
    {
        InitData ("NewData/GameItemData");
    }
    /// <summary>
    /// Created on first access; the constructor loads the table, so the first call bears the load
    /// cost.
    /// </summary>
    public static GameItemData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameItemData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Rebuilds DataTable from the resource, which discards any values changed in memory through
    /// SetProperty since the last load.
    /// </summary>
    public void RefreshData ( )
    {
        InitData ("NewData/GameItemData");
    }

    /// <summary>
    /// An absent id or column gives an empty string from GetProperty, and int.Parse then throws
    /// FormatException; the same holds for every numeric getter here.
    /// </summary>
    public int GetAppearScene( int Id )
    {
        return int.Parse( GetProperty ("AppearScene",Id).ToString() );
    }

    public string GetItemPrefabName( int Id )
    {
        return GetProperty ("UnitName",Id);
    }

    public string GetUnitExName( int Id )
    {
        return GetProperty ("UnitEx",Id);
    }

    public float GetItemLength( int Id )
    {
        return float.Parse( GetProperty ("Length",Id).ToString() );
    }

    public float GetPivot( int Id )
    {
        return float.Parse( GetProperty ("Pivot",Id).ToString() );
    }

    //道具种类
    public int GetItemType( int Id )
    {
        return int.Parse(GetProperty("Type",Id).ToString());
    }

    //道具解锁难度
    public int GetDifficulty( int Id )
    {
        return int.Parse(GetProperty("DifficultLock",Id).ToString());
    }

    //轨道信息，1代表居中，2代表左侧，3代表右侧，4代表两侧
    public int GetRoadNum( int Id )
    {
        return int.Parse(GetProperty("RoadNum",Id).ToString());
    }

    //特性：0代表正常道具，1代表绫月车，2代表钢铁舞士
    public int GetSpecialNature( int Id )
    {
        return int.Parse(GetProperty("SpecialNature",Id).ToString());
    }

    /// <summary>
    /// Returns the raw cell text without parsing; an absent id gives an empty string, not an error.
    /// </summary>
    public string GetLocalRotation( int Id )
    {
        return GetProperty("Rotation",Id).ToString();
    }
}
