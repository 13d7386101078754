/*
 * Owns the road graph for the cars: each child of this transform is a road point, and mapArray[i,
 * j] marks a link from point i to point j. GetNearPoint reads row i only, so a two-way road needs
 * both entries. Start spawns carNum cars at random points. Car calls back for a replacement at a
 * random end point when one reaches a dead end.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from SerializedMonoBehaviour so Odin can serialize the bool[,] matrix, which Unity's own
/// serializer skips.
/// </summary>
public class RoadManager : SerializedMonoBehaviour
{
    public bool[,] mapArray;
    public static RoadManager instance;

    public List<int> endPoints;  // 所有终点的坐标集合

    public List<GameObject> carList;  // 小车

    public Transform carParent;   // 小车父节点

    public int carNum;  // 小车数量

    public void Awake()
    {
        instance = this;
    }

    void Start()
    {
        for (int i = 0; i < carNum; i++)
        {
            GenerateNewCar(Random.Range(0, this.transform.childCount), Random.Range(0, carList.Count));
        }
    }


    /// <summary>
    /// 辅助线
    /// </summary>
    private void OnDrawGizmos()
    {
        // 设置颜色
        Gizmos.color = Color.red;
        if (mapArray == null)
            return;

        // 通过数组
        for (int i = 0; i < mapArray.GetLength(0); i++)
        {
            // Both loops use GetLength(0); the matrix is square, with one row and one column per
            // child.
            for (int j = 0; j < mapArray.GetLength(0); j++)
            {
                // 如果是可以走的
                if (mapArray[i, j])
                {
                    Gizmos.DrawLine(this.transform.GetChild(i).position, this.transform.GetChild(j).position);
                }
            }
        }
    }

    /// <summary>
    /// 生成二维矩阵
    /// </summary>
    [Button]
    public void SetArray()
    {
        // 生成二维数组
        bool[,] newArray = new bool[this.transform.childCount, this.transform.childCount];

        // 历史数据
        for (int i = 0; mapArray != null && i < mapArray.GetLength(0) && i < newArray.GetLength(0); i++)
        {
            // Copies the overlap of the old and new matrices, so adding or removing children at
            // the end keeps existing links. For example, going from 5 to 6 children keeps the 5x5
            // block and adds an empty row and column. Removing a child in the middle shifts later
            // indices.
            for (int j = 0; j < mapArray.GetLength(0) && j < newArray.GetLength(0); j++)
            {
                newArray[i, j] = mapArray[i, j];
            }
        }

        mapArray = newArray;
    }


    /// <summary>
    /// 根据已知点获取其连接点
    /// </summary>
    /// <param name="currentIndex"></param>
    /// <returns></returns>
    public List<int> GetNearPoint(int currentIndex, int lastIndex)
    {
        // 结果集
        List<int> list = new List<int>();

        // 遍历
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // 判断是否相邻  跳过上一个点
            if (mapArray[currentIndex, i] && i != lastIndex)
            {
                list.Add(i);
            }
        }

        return list;
    }

    /// <summary>
    /// 生成新车
    /// </summary>
    public void GenerateNewCar()
    {
        // endPoints must be non-empty; its entries are child indices.
        GenerateNewCar(endPoints[Random.Range(0, endPoints.Count)], Random.Range(0, carList.Count));
    }

    /// <summary>
    /// 生成新车
    /// </summary>
    /// <param name="currentIndex">起点坐标</param>
    /// <param name="carId">生成小车的Id</param>
    public void GenerateNewCar(int currentIndex, int carId)
    {
        // 拿到小车
        GameObject pc = carList[carId];

        // 初始点
        Vector3 pos = this.transform.GetChild(currentIndex).position;

        // 生成小车
        GameObject car = GameObject.Instantiate(pc, carParent);

        // 设置小车的位置
        car.transform.position = pos;

        // 获取小车身上的脚本
        Car carScript = car.GetComponent<Car>();

        // 下标
        carScript.currentIndex = currentIndex;

        // 获取下一个点
        var list = GetNearPoint(currentIndex, -1);

        // 安排行进下标
        if (list != null && list.Count > 0)
        {
            // If the start point has no outgoing links, targetIndex stays 0 and the car heads for
            // child 0.
            carScript.targetIndex = list[Random.Range(0, list.Count)];
        }
    }
}
