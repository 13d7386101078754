/*
 * Every frame, computes a progress number from the unlocked subject and that subject's building
 * level. It then hides the entries of lieWenList in order up to that progress and leaves exactly
 * one entry of zheZhaoList active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  比所有的遮盖都高，因为里面有些建筑是空建筑，所以在整个地图层级序列中，这个建筑排在很前面，
/// </summary>
public class BgMaskManager : MonoBehaviour
{
    public static BgMaskManager Instance;
    
    public List<GameObject> lieWenList = new List<GameObject>();
    public List<GameObject> zheZhaoList = new List<GameObject>();

    public void Update()
    {
        Instance = this;
        CheckLieWenAndZheZhaoShow();
    }
    
    public void CheckLieWenAndZheZhaoShow()
    {
        int tempUnloackShijie = TaskController.Instance.GetUnlockSubject();
        // Progress is startId + level - 1: with subject 2 and level 3, startId is 9 and progress
        // is 11, which passes only the first threshold.
        int startId = tempUnloackShijie * 4 + 1;
        int tempCurLevel = NewSingletonBase<NewPlayerData>.Instance.GetBuildLevelById(tempUnloackShijie + 1);
                
        int tempZheZhaoId = 0;
        // All entries are turned back on first, so an entry hidden earlier reappears if progress
        // falls; thresholds 0, 12, 24 and 35 then hide entries 0 to 3 in turn.
        for (int i = 0; i < lieWenList.Count; i++)
        {
            lieWenList[i].SetActive(true);
        }
        if (startId + tempCurLevel - 1 >= 0)
        {
            //小三米 
            lieWenList[0].SetActive(false);
            tempZheZhaoId = 0;
        }
        if (startId + tempCurLevel - 1 >= 12)
        {
            //小超市
            lieWenList[1].SetActive(false);
            tempZheZhaoId = 1;
        }
        if (startId + tempCurLevel -1  >= 24)
        {
            //小酒馆
            lieWenList[2].SetActive(false);
            tempZheZhaoId = 2;
        }
        if (startId + tempCurLevel - 1 >= 35)
        {
            //小学校
            lieWenList[3].SetActive(false);
            tempZheZhaoId = 3;
        }

        // Only the zheZhaoList index of the highest threshold passed stays active.
        for (int i = 0; i < zheZhaoList.Count; i++)
        {
            zheZhaoList[i].SetActive(i == tempZheZhaoId);
        }
    }
}
