/// <summary>
/// Looks up material names and material ids by table row id, and maps a material id back to its
/// row. The reverse lookup scans rows 1 to GetDataRow and keeps the last matching row. It returns 1
/// when nothing matches, so a missing id looks the same as row 1.
/// </summary>
public class MaterialData : NewIData
{
    private static MaterialData instance;
    private MaterialData ( )
    {
        InitData ("NewData/MaterialData");
    }
    public static MaterialData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MaterialData();
            }
            return instance;
        }
    }

    public void RefreshData ( )
    {
        InitData ("NewData/MaterialData");
    }

    //原料名称
    public string GetMaterialName ( int Id )
    {
        return GetProperty ("MaterialName",Id);
    }

    //原料ID
    public int GetMaterialID ( int Id )
    {
        return int.Parse (GetProperty ("MaterialID",Id));
    }

    //通过原料ID获取data中的ID
    public int GetDataIdByMaterialID( int mid )
    {
        int resultId = 1;
        for (int i = 0; i < GetDataRow(); i++)
        {
            if (GetMaterialID(i+1) == mid)
            {
                resultId = i + 1;
            }
        }
        return resultId;
    }
}
