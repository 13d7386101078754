/*
 * Holds an inspector-edited list of level-up steps, each naming objects to reveal and objects to
 * hide, and applies a step by toggling their active state. ExecuteIndex jumps straight to one
 * step's end state, clamping the index into range. The two editor buttons walk testId forward and
 * back, applying a step or undoing it. Steps are applied on their own, so applying step n does not
 * replay earlier steps.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One step: a pivot, an optional timed upgrade effect, and the objects whose visibility it
/// changes.
/// </summary>
[System.Serializable]
public class ShowHideObjects
{
    [LabelText("介绍")]
    public string name;
    
    [LabelText("事件位置")]
    public Transform pivot;

    /// <summary>
    /// Any value above zero makes the inspector show upgrateEffect, through the ShowIf condition on
    /// it.
    /// </summary>
    [LabelText("动画时间，如果不是0则不播放敲敲打打动画")]
    public float animTime;

    [LabelText("升级动画")]
    [ShowIf("IfAnimTimeDaYu0")]
    public GameObject upgrateEffect;
    
    [LabelText("要显示出来的物体")]
    public List<GameObject> showObjects;
    
    [LabelText("要隐藏的物体")]
    public List<GameObject> hideObjects;

    public bool IfAnimTimeDaYu0()
    {
        return animTime > 0;
    }

    /// <summary>
    /// 把实际地图上的元素设置成正在建造探索的状态
    /// </summary>
    public void SetBuildingToConstructing()
    {
        // Greys out the objects this step will hide; objects without a SpriteRenderer are left as
        // they are.
        foreach (GameObject hideObject in hideObjects)
        {
            var tempSpri = hideObject.GetComponent<SpriteRenderer>();
            if (tempSpri != null)
            {
                tempSpri.color = Color.grey;
            }
        }
    }
}

public class AnimObjectShow : MonoBehaviour
{
    [LabelText("总的物体位置")]
    public GameObject parentPivot;

    /// <summary>
    /// BaseSLGBuilding.SetTempNavPoint reads this to build a default navigation offset.
    /// </summary>
    public Transform tempNavPoint;

    [LabelText("建筑名字")]
    public string buildingName;
    

    [LabelText("每次事件要隐藏和显示的物体")]
    [ListDrawerSettings(NumberOfItemsPerPage = 50, ListElementLabelName = "name", ShowIndexLabels = true)]
    [ShowInInspector]
    public List<ShowHideObjects> levelUpEvents;

    [LabelText("要测试的序号")]
    [PropertyOrder(-1)]
    public int testId;

    [Button("自动加一测试",ButtonSizes.Medium)]
    [PropertyOrder(-1)]
    public void TestOneByOne()
    {
        // Applies the current testId and then advances it, while ReTestOneByOne steps back and
        // then undoes, so pressing the two buttons alternately toggles the same step.
        Test();
        testId++;
    }
    [Button("自动减一测试",ButtonSizes.Medium)]
    [PropertyOrder(-1)]
    public void ReTestOneByOne()
    {
        // Before the first step there is nothing to undo; past the last one it steps back to it.
        if (testId <= 0)
            return;
        if (testId > levelUpEvents.Count)
            testId = levelUpEvents.Count;
        testId--;
        ReTest();
    }
    
    private void Test()
    {
        // Past the last step it only logs and returns, though TestOneByOne still increments testId
        // afterwards.
        if (testId >= levelUpEvents.Count)
        {
            Debug.Log("没有任务了，到头了 ");
            return;
        }
        ShowHideObjects showHide = levelUpEvents[testId];
        foreach (GameObject hideObject in showHide.hideObjects)
        {
            hideObject.SetActive(false);
        }
        foreach (GameObject showObject in showHide.showObjects)
        {
            showObject.SetActive(true);
        }
    }
    private void ReTest()
    {
        // Reverses a step: hidden objects come back and shown objects are hidden.
        ShowHideObjects showHide = levelUpEvents[testId];
        foreach (GameObject hideObject in showHide.hideObjects)
        {
            hideObject.SetActive(true);
        }
        foreach (GameObject showObject in showHide.showObjects)
        {
            showObject.SetActive(false);
        }
    }

    /// <summary>
    /// 瞬间把物体摆放到对应的地方
    /// </summary>
    /// <param name="index"></param>
    public void ExecuteIndex(int index)
    {
        // An out-of-range index is clamped: -3 becomes 0, and 12 on a 10-step list becomes 9.
        if (index < 0)
        {
            index = 0;
        }

        if (index >= levelUpEvents.Count)
        {
            index = levelUpEvents.Count - 1;
        }
        ShowHideObjects showHide = levelUpEvents[index];
        foreach (GameObject hideObject in showHide.hideObjects)
        {
            hideObject.SetActive(false);
        }
        foreach (GameObject showObject in showHide.showObjects)
        {
            showObject.SetActive(true);
        }
    }
}
