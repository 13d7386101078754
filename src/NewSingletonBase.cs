/*
 * Plain (non-MonoBehaviour) lazy singleton: the first read of Instance creates the one T.
 * NewPlayerData derives from it, so NewPlayerData.Instance and NewSingletonBase<NewPlayerData>.Instance
 * are the same object.
 */
public class NewSingletonBase<T> where T : class, new()
{
    private static T instance;      // 唯一实例

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
