/*
 * Scatters maxCount randomly sized clouds, each from a random prefab, over and around the mask
 * sprite's area under cloudParent. Spawn, also an inspector button, recomputes the bounds from the
 * mask on each call and first clears a full set.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class CloudSpawner : MonoBehaviour
{
    public static CloudSpawner instance;

    public Transform cloudParent;   // 生成父节点
    public SpriteRenderer mask;     // 用于判断刷新边缘
    public GameObject[] cloudPrefabs;  // 预制体

    public Vector2 sizeRange;       // 大小范围
    public int maxCount;            // 最大数

    private float up;
    private float down;
    private float left;
    private float right;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 生成云块
    /// </summary>
    [Button]
    public void Spawn()
    {
        up = mask.transform.position.y + mask.size.y / 2;
        down = mask.transform.position.y - mask.size.y / 2;
        right = mask.transform.position.x + mask.size.x / 2;
        left = mask.transform.position.x - mask.size.x / 2;

        // Only exactly maxCount children are cleared; any other count is kept and maxCount more
        // are added. DestroyImmediate makes GetChild(0) return the next child on each pass.
        if(cloudParent.childCount == maxCount)
        {
            for (int i = 0; i < maxCount; i++)
            {
                DestroyImmediate(cloudParent.GetChild(0).gameObject);
            }
        }

        for (int i = 0; i < maxCount; i++)
        {
            SpawnACloud(false);
        }
    }

    /// <summary>
    /// 生成云块
    /// </summary>
    /// <param name="atStart"></param>
    private void SpawnACloud(bool atStart)
    {
        // 获取随机位置
        Vector3 spawnPos = GetRandomPosition();
        float size = Random.Range(sizeRange.x, sizeRange.y);

        // 生成
        var cloud = 
            Instantiate(cloudPrefabs[UnityEngine.Random.Range(0, cloudPrefabs.Length)], spawnPos, Quaternion.identity);

        cloud.transform.localScale = new Vector3(size, size, 1);
        cloud.transform.SetParent(cloudParent);
    }
    /// <summary>
    /// 获取随机位置
    /// </summary>
    /// <returns></returns>
    private Vector3 GetRandomPosition()
    {
        // x reaches 5 units past each side and y runs from the bottom edge to 10 below the top,
        // e.g. a mask at y 0 with height 30 gives y from -15 to 5.
        return new Vector3(Random.Range(left - 5, right + 5), Random.Range(down, up - 10));
    }
}
