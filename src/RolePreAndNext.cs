/*
 * Drives a five-slot character carousel: the children of this transform hold suits for consecutive
 * character ids, and sibling index 2 is the focused one. Init fills them around the chosen
 * character. Pre and Next tween every child one slot and reorder siblings so index 2 is the focus
 * again. They then start a coroutine that waits out the tween, recycles the outer child with an id
 * five away and clears isMoving. The code addresses children only by sibling index, so that flag
 * must block new presses until the coroutine ends.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RolePreAndNext : MonoBehaviour
{
    public static RolePreAndNext instance;
    public GameObject bg;
    /// <summary>
    /// Set by Pre or Next and cleared only by their coroutines.
    /// </summary>
    public bool isMoving;
    /// <summary>
    /// Filled in Start from data rows 1 to GetDataRow(), in row order.
    /// </summary>
    private List<int> idList;

    private void Awake()
    {
        instance = this;
    }
    [Button("初始化")]
    public void Init()
    {
        // Ids follow sibling order, e.g. chosen 10 gives 8, 9, 10, 11, 12 with 10 on child 2.
        transform.GetChild(0).GetComponent<SuitChange>().SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter() - 2);
        transform.GetChild(1).GetComponent<SuitChange>().SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter() - 1);
        transform.GetChild(2).GetComponent<SuitChange>().SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter());
        transform.GetChild(3).GetComponent<SuitChange>().SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter() + 1);
        transform.GetChild(4).GetComponent<SuitChange>().SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter() + 2);
        transform.GetChild(4).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(1).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(2).GetComponent<ShowAnim>().anim.Play("Show1");
        transform.GetChild(3).GetComponent<ShowAnim>().anim.Play("Idle");
    }

    void Start()
    {
        idList = new List<int>();

        for (int i = 1; i <= CharacterData.Instance.GetDataRow(); i++)
        {
            idList.Add(CharacterData.Instance.GetCharacterId(i));
        }
    }

    /// <summary>
    /// 按下Pre
    /// </summary>
    [Button("Pre")]
    public void Pre()
    {
        if (isMoving) return;
        else isMoving = true;

        // Children 1 and 2 move 2 units toward lower x and the rest move 3; child 1 comes forward
        // to z -8 while the others go to z -15.
        for (int i = 0; i < 5; i++)
        {
            if (i == 1)
            {
                transform.GetChild(i).DOMove(new Vector3(transform.GetChild(i).position.x - 2, 0, -8), Const.Time_ChooseCharacterMove);
            }
            else if (i == 2)
            {
                transform.GetChild(i).DOMove(new Vector3(transform.GetChild(i).position.x - 2, 0, -15), Const.Time_ChooseCharacterMove);
            }
            else
            {
                transform.GetChild(i).DOMove(new Vector3(transform.GetChild(i).position.x - 3, 0, -15), Const.Time_ChooseCharacterMove);
            }
        }
        // The old focus shrinks to 1.3 while child 1 grows to 2.7 and drops to y -1.5, becoming
        // the new focus.
        transform.GetChild(2).DOScale(Vector3.one * 1.3f, Const.Time_ChooseCharacterMove);
        transform.GetChild(2).DOMoveY(0, Const.Time_ChooseCharacterMove);

        transform.GetChild(1).DOScale(Vector3.one * 2.7f, Const.Time_ChooseCharacterMove);
        transform.GetChild(1).DOMoveY(-1.5f, Const.Time_ChooseCharacterMove);

        transform.GetChild(1).GetComponent<ShowAnim>().anim.Play("Idle");


        // Moving the last child to the front shifts the others up one index, so the old child 1 is
        // child 2 again; the lines below already use the new order, with child 0 being the former
        // child 4.
        transform.GetChild(4).SetAsFirstSibling();
        StartCoroutine(SetLastToFirst());

        bg.SetActive(true);
        transform.GetChild(0).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(4).GetComponent<ShowAnim>().anim.Play("Idle");
    }

    /// <summary>
    /// 按下Next
    /// </summary>
    [Button("Next")]
    public void Next()
    {
        if (isMoving) return;
        else isMoving = true;

        // Mirror of Pre: movement is toward higher x, and child 3 comes forward to become the
        // focus.
        for (int i = 0; i < 5; i++)
        {
            if (i == 3)
            {
                transform.GetChild(i).DOMove(new Vector3(transform.GetChild(i).position.x + 2, 0, -8), Const.Time_ChooseCharacterMove);
            }
            else if(i == 2)
            {
                transform.GetChild(i).DOMove(new Vector3(transform.GetChild(i).position.x + 2, 0, -15), Const.Time_ChooseCharacterMove);
            }
            else
            {
                transform.GetChild(i).DOMove(new Vector3(transform.GetChild(i).position.x + 3, 0, -15), Const.Time_ChooseCharacterMove);
            }
        }
        transform.GetChild(2).DOScale(Vector3.one * 1.3f, Const.Time_ChooseCharacterMove);
        transform.GetChild(2).DOMoveY(0, Const.Time_ChooseCharacterMove);
        
        transform.GetChild(3).DOScale(Vector3.one * 2.7f, Const.Time_ChooseCharacterMove);
        transform.GetChild(3).DOMoveY(-1.5f, Const.Time_ChooseCharacterMove);


        transform.GetChild(3).GetComponent<ShowAnim>().anim.Play("Idle");

        // The first child goes last, so the old child 3 lands on index 2; with ids 8 to 12 the
        // order becomes 9, 10, 11, 12, 8 until SetFirstToLast renumbers the 8.
        transform.GetChild(0).SetAsLastSibling();
        StartCoroutine(SetFirstToLast());

        bg.SetActive(true);
        transform.GetChild(0).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(4).GetComponent<ShowAnim>().anim.Play("Idle");
    }
    /// <summary>
    /// 移动结束后左侧移到右侧
    /// </summary>
    /// <returns></returns>
    IEnumerator SetLastToFirst()
    {
        // Same duration as the tweens, so they have finished before the wrap-around.
        yield return new WaitForSeconds(Const.Time_ChooseCharacterMove);


        // The former last child jumps to x 5 without a tween and takes an id five lower, e.g. 12
        // becomes 7, so the row reads 7 to 11.
        transform.GetChild(0).position = new Vector3(5, 0, 0);
        transform.GetChild(0).GetComponent<SuitChange>().SetSuit(transform.GetChild(0).GetComponent<SuitChange>().currentId - 5);

        isMoving = false;

        #region 动画
        bg.SetActive(true);
        transform.GetChild(0).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(1).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(2).GetComponent<ShowAnim>().anim.Play("Show1");
        transform.GetChild(3).GetComponent<ShowAnim>().anim.Play("Idle");
        #endregion
    }
    /// <summary>
    /// 移动结束后右侧移到左侧
    /// </summary>
    /// <returns></returns>
    IEnumerator SetFirstToLast()
    {
        yield return new WaitForSeconds(Const.Time_ChooseCharacterMove);

        #region 设置位置
        // Mirror case: the former first child jumps to x -5 and takes an id five higher, e.g. 8
        // becomes 13.
        transform.GetChild(4).position = new Vector3(-5, 0, 0);
        transform.GetChild(4).GetComponent<SuitChange>().SetSuit(transform.GetChild(4).GetComponent<SuitChange>().currentId + 5);
        #endregion

        isMoving = false;


        #region 动画
        bg.SetActive(true);
        transform.GetChild(4).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(1).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(2).GetComponent<ShowAnim>().anim.Play("Show1");
        transform.GetChild(3).GetComponent<ShowAnim>().anim.Play("Idle");
        #endregion
    }

    public void LeveUp()
    {
        transform.GetChild(0).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(1).GetComponent<ShowAnim>().anim.Play("Idle");
        // Child 4 is left in its current state.
        transform.GetChild(2).GetComponent<ShowAnim>().anim.Play("Show5");
        transform.GetChild(3).GetComponent<ShowAnim>().anim.Play("Idle");
    }

    public void PlayerS()
    {
        transform.GetChild(0).GetComponent<ShowAnim>().anim.Play("Idle");
        transform.GetChild(1).GetComponent<ShowAnim>().anim.Play("Idle");
        // Integer Random.Range excludes 5, so it is 0 to 4 with equal chance; 4 plays Show1 and
        // any other n plays Show(n+2).
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 4:
                transform.GetChild(2).GetComponent<ShowAnim>().anim.Play("Show1");
                break;
            case 0:
                transform.GetChild(2).GetComponent<ShowAnim>().anim.Play("Show2");
                break;
            case 1:
                transform.GetChild(2).GetComponent<ShowAnim>().anim.Play("Show3");
                break;
            case 2:
                transform.GetChild(2).GetComponent<ShowAnim>().anim.Play("Show4");
                break;
            case 3:
                transform.GetChild(2).GetComponent<ShowAnim>().anim.Play("Show5");
                break;
        }
        transform.GetChild(3).GetComponent<ShowAnim>().anim.Play("Idle");
    }
}
