//道具主题
public class GameItemSubjectData : NewIData
{
    private static GameItemSubjectData instance;
    private GameItemSubjectData ( )
    {
        InitData ("NewData/GameItemSubjectData");
    }
    public static GameItemSubjectData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameItemSubjectData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Reloads the table from the resource and replaces the whole lookup, including any in-memory
    /// edits.
    /// </summary>
    public void RefreshData ( )
    {
        InitData ("NewData/GameItemSubjectData");
    }

    /// <summary>
    /// Both subject getters read one row by id; an absent row gives an empty string, on which
    /// int.Parse throws.
    /// </summary>
    public int GetSubject1Id( int Id )
    {
        return int.Parse( GetProperty ("Subject1",Id).ToString() );
    }

    public int GetSubject2Id( int Id )
    {
        return int.Parse( GetProperty ("Subject2",Id).ToString() );
    }
}
