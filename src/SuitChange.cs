/*
 * Switches the cat's outfit by enabling the child objects listed for a character id and disabling
 * those it enabled before. It also assigns run or UI materials to named meshes. The id table is
 * rebuilt from CharacterData in Start, replacing any inspector entries. With changeOnStart set,
 * both OnEnable and Start apply NewPlayerData's chosen character. On the first enable OnEnable
 * runs before Start, and SetSuit returns early if the table is still empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using System;

public class SuitChange : MonoBehaviour
{
    [Serializable]
    public class SuitList
    {
        [LabelText("角色ID")]
        public int id ;

        [LabelText("中文逗号分隔的字符串")]
        public string suitListStr;
    }

    [LabelText("套装配置")]
    public List<SuitList> lists;
    [LabelText("当前穿着的套装ID")]
    public int currentId;
    public Image ccIcon;
    public bool changeOnStart=true;


    [PropertyOrder(-1)]
    public List<Transform> openedChild = new List<Transform>();
    public List<Material> runMaterialList = new List<Material>();
    public List<Material> uiMaterialList = new List<Material>();

    #region odin
    /// <summary>
    /// The Odin Button attribute makes this callable from the inspector. It hides everything, then
    /// shows every child whose name contains "J".
    /// </summary>
    [Button("设置为普通加菲猫")]
    public void SetAsDefault()
    {
        SetAsNotSeen();
        foreach (Transform child in transform)
        {
            if (child.name.Contains("J"))
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    [Button("全部关闭")]
    public void SetAsNotSeen()
    {
        foreach (Transform child in transform)
        {
            // Children with "Bip" or "huaban" in their name, and WorldSpaceCanvas, are always left
            // as they are.
            if (child.name.Contains("Bip") || child.name=="WorldSpaceCanvas" || child.name.Contains("huaban"))
            {
                continue;
            }
            child.gameObject.SetActive(false);
        }
    }

    public int NextIndex
    {
        get
        {
            // After the last listed id it wraps to the first. Otherwise it returns currentId + 1,
            // and SetSuit wraps any id outside the table.
            if (lists[lists.Count - 1].id == currentId)
            {
                return lists[0].id;
            }
            else
            {
                return currentId + 1;
            }
        }
    }

    public int PreIndex
    {
        get
        {
            // Before the first listed id it wraps to the last; otherwise it returns currentId - 1.
            if (lists[0].id == currentId)
            {
                return lists[lists.Count - 1].id; ;
            }
            else
            {
                return currentId - 1;
            }
        }
    }

    #endregion

    private void Awake()
    {
        SetAsNotSeen();
    }

    private void Start()
    {
        #region 构建表格
        lists = new List<SuitList>();
        // Rows run from 1 to GetDataRow() inclusive.
        for (int i = 1; i <= CharacterData.Instance.GetDataRow(); i++)
        {
            SuitList newData = new SuitList();
            newData.id = CharacterData.Instance.GetCharacterId(i);
            newData.suitListStr = CharacterData.Instance.GetFbxList(i);
            lists.Add(newData);
        }
        #endregion
        if (changeOnStart)
        {
            SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter());
        }
        
    }

    

    public void OnEnable()
    {
        if (changeOnStart)
        {
            SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter());
        }
    }

    public void SetSuit(int id)
    {
        if (lists==null||lists.Count<=0)
        {
            return  ;
        }

        // Ids past the last wrap forward: with ids 1..5, id 6 maps to lists[0].id = 1 and id 7 to
        // lists[1].id = 2.
        if (id > lists[lists.Count - 1].id)
        {
            id = lists[id - lists[lists.Count - 1].id - 1].id;
        }

        // Ids before the first wrap back: with ids 1..5, id 0 gives (1 - 0) % 5 = 1, so
        // lists[4].id = 5.
        if (id < lists[0].id)
        {
            id = lists[lists.Count - ((lists[0].id-id)%lists.Count)].id ;
        }

        if(ccIcon!=null)
        {
            Sprite mySprite = (Resources.Load("CharacterIcon/" + id, typeof(Sprite)) as Sprite);
            Debug.Log(mySprite == null);
            ccIcon.sprite = mySprite;
        }


        foreach (SuitList item in lists)
        {
            if (id ==item.id)
            {
                //关闭当前穿着的
                foreach (Transform child in openedChild)
                {
                    child.gameObject.SetActive(false);
                }
                //开启要穿着
                openedChild.Clear();
                string OpenSuitStr = item.suitListStr;
                // Part names are separated by the full-width comma '，', not ','.
                string[] OpenList = OpenSuitStr.Split('，');
                foreach (string str in OpenList)
                {
                    // transform.Find accepts a direct child name or a slash path below this
                    // object.
                    Transform suit = transform.Find(str);
                    if (suit == null)
                    {
                        Debug.Log("加菲猫下的" + str + "找不到");
                        continue;
                    }
                    suit.gameObject.SetActive(true);
                    openedChild.Add(suit);
                    // currentId changes only if at least one listed part was found.
                    currentId = id;
                }
                return;
            }
        }
        Debug.Log("没有找到当前角色Id:" + id);
    }

    [Button("跑酷场景加菲猫材质设置")]
    public void SetRunJiafeiMatirial()
    {
        for (int i = 1; i <= CharacterMaterialData.Instance.GetDataRow(); i++)
        {
            Transform jiafei = transform.Find(CharacterMaterialData.Instance.GetJiafeiRoleName(i));
            if(jiafei!=null&&jiafei.GetComponent<SkinnedMeshRenderer>()!=null)
            {
                // GetMaterialId is 1-based, so id 1 selects runMaterialList[0].
                jiafei.GetComponent<SkinnedMeshRenderer>().material = runMaterialList[CharacterMaterialData.Instance.GetMaterialId(i)-1];
            }
        }

    }

    [Button("跑酷UI场景加菲猫材质设置")]
    public void SetUIJiafeiMatirial()
    {
        for (int i = 1; i <= CharacterMaterialData.Instance.GetDataRow(); i++)
        {
            Transform jiafei = transform.Find(CharacterMaterialData.Instance.GetJiafeiRoleName(i));
            if (jiafei != null && jiafei.GetComponent<SkinnedMeshRenderer>() != null)
            {
                // Same mapping as the run materials, but it reads from uiMaterialList.
                jiafei.GetComponent<SkinnedMeshRenderer>().material = uiMaterialList[CharacterMaterialData.Instance.GetMaterialId(i) -1];
            }
        }

    }
}
