/*
 * MonoBehaviour singleton. Instance is the scene's component of type T, found with FindObjectOfType,
 * or one created on a new GameObject when the scene holds none. Init runs once on that component when
 * it is first taken. Subclasses declare their own Awake (GameData does), so nothing here uses Awake.
 * A destroyed instance counts as null, so after a scene change the next read finds or makes a new one.
 */
using UnityEngine;

public class MonoSingletonBase<T> : MonoBehaviour where T : MonoSingletonBase<T>
{
    private static T instance;      // 当前实例

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    instance = go.AddComponent<T>();
                }
                instance.Init();
            }
            return instance;
        }
    }

    /// <summary>
    /// 第一次取得实例时调用一次
    /// </summary>
    public virtual void Init()
    {
    }
}
