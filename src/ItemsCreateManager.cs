/*
 * Fills the road ahead of the player with pooled items one part at a time, and despawns them once
 * they fall behind. CreateItemsMaxPos gets a part id from GeneratePartId, which weighs
 * run-distance difficulty and the reward and transition flags. CreateItemsByPartId then walks that
 * part's rows in CustomsGroupDic and spawns one item per row, each a random gap after lastPos,
 * until nowMaxPosz is reached. nowPartId, roadPartIndex, roadPartNum and lastPos carry a
 * half-placed part over to the next call, so a part resumes where it stopped. Every road item goes
 * into RoadItemsList, which the removal, double-coin and moving-obstacle methods scan; flight
 * coins live apart in FlyCoinsList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Random = UnityEngine.Random;

public class ItemsCreateManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance and is null before any
    /// Awake has run.
    /// </summary>
    public static ItemsCreateManager Instance;

    /// <summary>
    /// Maps each part id to the CustomsGroupData row numbers of that part, in ascending row order;
    /// that order is the order in which the part's items are laid out along the road.
    /// </summary>
    public Dictionary<int, List<int>> CustomsGroupDic = new Dictionary<int, List<int>>();

    /// <summary>
    /// Every item spawned by CreateItemsByPartId, kept so it can be despawned by position and
    /// scanned for coins and moving obstacles.
    /// </summary>
    public List<Transform> RoadItemsList = new List<Transform>();

    /// <summary>
    /// Coin groups laid out for flight by DelayCreateFlyCoins, kept apart from road items so they
    /// can be cleared on their own.
    /// </summary>
    public List<Transform> FlyCoinsList = new List<Transform>();

    /// <summary>
    /// Local z of the last placed item's start; each new item lands a random gap beyond it, and a
    /// new part first adds a fixed gap (8 for 33001/33002, 5 otherwise).
    /// </summary>
    public float lastPos;

    private SpawnPool GameItemPool;

    public Transform parentT;

    /// <summary>
    /// Row count of the current part, set when the part is chosen; roadPartIndex past roadPartNum -
    /// 1 means the part is used up.
    /// </summary>
    public int roadPartNum;

    /// <summary>
    /// Next row of the current part to place; it moves forward only when an item is placed, so a
    /// row that would pass nowMaxPosz is tried again on the next call.
    /// </summary>
    public int roadPartIndex;

    public int nowPartId;

    /// <summary>
    /// Furthest local z the current fill may reach, set by CreateItemsMaxPos before items are
    /// placed.
    /// </summary>
    public float nowMaxPosz;

    /// <summary>
    /// Count of parts started, read by CheckNextIsRewardGroup once difficulty reaches its cap.
    /// </summary>
    public int pastPartNum;

    /// <summary>
    /// Makes the guide part 10000 come out only once, on the first GeneratePartId call during the
    /// run guide.
    /// </summary>
    public bool hasGuided;

    /// <summary>
    /// Set by CheckNextIsTransGroup; makes CreateItemsMaxPos drop the current part and
    /// GeneratePartId hand out a transition part next.
    /// </summary>
    public bool needTransGroup;

    /// <summary>
    /// Set when difficulty rises; GeneratePartId then returns one of the reward parts and clears
    /// it.
    /// </summary>
    public bool needRewardGroup;

    /// <summary>
    /// True when the last part handed out was a reward or transition part, which keeps another of
    /// either kind from coming straight after it.
    /// </summary>
    private bool LastRewardOrTransGroup;

    /// <summary>
    /// Local z the flight coins are laid out from, set 64 behind the player when flight coins
    /// start.
    /// </summary>
    private float startPosZ;

    /// <summary>
    /// Handle of the running DelayCreateFlyCoins, so FlyCoinDisappear can stop the spawning before
    /// clearing.
    /// </summary>
    private Coroutine flyCoinsCoroutine;

    /// <summary>
    /// Init runs here, so the part table and pool are ready before any Start method in the scene
    /// asks for items.
    /// </summary>
    public void Awake()
    {
        Instance = this;
        Init();
    }

    public void Init()
    {
        // Clearing first lets Init run again without doubling the rows.
        CustomsGroupDic.Clear();
        // Rows run from 1 to GetDataRow inclusive, and appending in that order keeps each part's
        // list in row order. For example, rows 1 to 3 with part ids 100, 100 and 200 give {100:
        // [1, 2], 200: [3]}.
        for (int i = 1; i <= CustomsGroupData.Instance.GetDataRow(); i++)
        {
            if (CustomsGroupDic.ContainsKey(CustomsGroupData.Instance.GetPartId(i)))
            {
                CustomsGroupDic[CustomsGroupData.Instance.GetPartId(i)].Add(i);
            }
            else
            {
                List<int> value = new List<int>
                {
                    i
                };
                CustomsGroupDic.Add(CustomsGroupData.Instance.GetPartId(i), value);
            }
        }
        GetGameItemPool();
        RoadItemsList.Clear();
        FlyCoinsList.Clear();
        // Spawned items are parented here, so their local z is measured along this object's
        // transform.
        parentT = transform;
        // Starts at 0 here, while RemoveAllItmes resets it to 16 instead.
        lastPos = 0f;
    }

    public void GetGameItemPool()
    {
        // The pool is looked up by name once and then cached.
        if (GameItemPool == null)
        {
            GameItemPool = PoolManager.Pools["GameItemPool"];
        }
    }

    /// <summary>
    /// The float overload of Random.Range includes both ends, so a least of 2 and a most of 4 give
    /// any gap from 2 to 4.
    /// </summary>
    public float GetDeltaSpace(int customsId)
    {
        float spaceLeast = CustomsGroupData.Instance.GetSpaceLeast(customsId);
        float spaceMost = CustomsGroupData.Instance.GetSpaceMost(customsId);
        return Random.Range(spaceLeast, spaceMost);
    }

    /// <summary>
    /// Resolves a CustomsGroupData row to a GameItemData id. A nonzero fixed item id wins outright
    /// and is mapped through the road theme. Otherwise the candidates are items whose difficulty is
    /// at most the row's part hardness, whose type equals the row's unit type, and whose scene is
    /// the current theme or 0.
    /// </summary>
    public int GetItemIdByCustomID(int cid)
    {
        int unitType = CustomsGroupData.Instance.GetUnitType(cid);
        int partHard = CustomsGroupData.Instance.GetPartHard(cid);
        int roadSubject = GameData.Instance.roadSubject;
        if (CustomsGroupData.Instance.GetFixedItemId(cid) != 0)
        {
            return GetFixedItemIDByIDAndSubject(CustomsGroupData.Instance.GetFixedItemId(cid), roadSubject);
        }
        List<int> candidateIds = new List<int>();
        for (int i = 1; i <= GameItemData.Instance.GetDataRow(); i++)
        {
            if (GameItemData.Instance.GetDifficulty(i) <= partHard && GameItemData.Instance.GetItemType(i) == unitType 
                && (GameItemData.Instance.GetAppearScene(i) == roadSubject || GameItemData.Instance.GetAppearScene(i) == 0))
            {
                candidateIds.Add(i);
            }
        }
        // The candidate list only decides whether types 15 and 23 get their special picks; with no
        // candidate at all, item 1 is returned.
        if (candidateIds.Count > 0)
        {
            if (unitType == 15)
            {
                List<int> otherIds = new List<int>
                {
                    46,
                    45,
                    48,
                    49
                };
                // Random.Range(0, 100) gives 0 to 99, so percent <= 16 holds for 17 of 100 values:
                // item 47 comes about 17% of the time, and otherwise one of the four others comes
                // with equal chance.
                int percent = Random.Range(0, 100);
                if (percent <= 16)
                {
                    return 47;
                }
                return otherIds[Random.Range(0, otherIds.Count)];
            }
            else if (unitType == 23)
            {
                // The values 0 to 10 are 11 of 100, so item 51 comes about 11% of the time and 60
                // otherwise.
                int percent = Random.Range(0, 100);
                if (percent <= 10)
                {
                    return 51;
                }
                return 60;
            }
            else
            {
                 int itemId = candidateIds[Random.Range(0, candidateIds.Count)];
                 // Item 47 becomes 49 whenever RoadCreaterManager reports a cave building.
                 if (itemId == 47 && RoadCreaterManager.Instance.HasCaveBuilding())
                 {
                     itemId = 49;
                 }
                 return itemId;
            }
        }
        return 1;
    }

    /// <summary>
    /// Theme 1 reads the first subject column; any other theme value, including 0, reads the
    /// second.
    /// </summary>
    public int GetFixedItemIDByIDAndSubject(int id, int sub)
    {
        if (sub == 1)
        {
            return GameItemSubjectData.Instance.GetSubject1Id(id);
        }
        return GameItemSubjectData.Instance.GetSubject2Id(id);
    }

    /// <summary>
    /// Like GetItemIdByCustomID, but it picks by item type alone with no difficulty filter.
    /// </summary>
    public int GetItemIdByItemType(int type, int fixedId = 0)
    {
        int roadSubject = GameData.Instance.roadSubject;
        if (fixedId != 0)
        {
            return GetFixedItemIDByIDAndSubject(fixedId, roadSubject);
        }
        List<int> candidateIds = new List<int>();
        for (int i = 1; i <= GameItemData.Instance.GetDataRow(); i++)
        {
            if (GameItemData.Instance.GetItemType(i) == type && 
                (GameItemData.Instance.GetAppearScene(i) == roadSubject || GameItemData.Instance.GetAppearScene(i) == 0))
            {
                candidateIds.Add(i);
            }
        }
        if (candidateIds.Count > 0)
        {
            if (type == 15)
            {
                List<float> propList = new List<float>
                {
                    20f,
                    19f,
                    11f,
                    21f,
                    23f,
                    4f,
                    2f,
                    0f
                };
                // GetRandomPops returns an index into the weights after they are sorted largest
                // first, and 45 is added to it. For example, the sorted weights 23, 21, 20, 19,
                // 11, 4, 2, 0 with an index of 2 give item 47.
                return 45 + GetRandomPops(propList);
            }
            return candidateIds[Random.Range(0, candidateIds.Count)];
        }
        return 1;
    }

    /// <summary>
    /// Weighted pick. It sorts the list in place from largest to smallest, draws a point between 0
    /// and the total, and walks the weights, subtracting each one until the point falls inside a
    /// weight. Example: with a total of 100 and a draw of 50, 50 is at least 23 and leaves 27, 27
    /// is at least 21 and leaves 6, and 6 is below 20, so 2 is returned. The loop never picks a
    /// zero weight. A draw equal to the total falls through to the last index.
    /// </summary>
    public int GetRandomPops(List<float> propList)
    {
        // The caller's list is reordered by this comparer, not a copy.
        propList.Sort(((float x, float y) => { return -x.CompareTo(y); }));
        float total = 0f;
        for (int i = 0; i < propList.Count; i++)
        {
            total += propList[i];
        }
        float point = Random.value * total;
        for (int j = 0; j < propList.Count; j++)
        {
            if (point < propList[j])
            {
                return j;
            }
            point -= propList[j];
        }
        return propList.Count - 1;
    }

    /// <summary>
    /// Uses only the first row of the given type and returns the length ahead of its pivot; for
    /// example, a pivot of 0.25 and a length of 8 give 6. Returns 0 when no row has that type.
    /// </summary>
    public float GetItemLengthByType(int type)
    {
        for (int i = 1; i <= GameItemData.Instance.GetDataRow(); i++)
        {
            if (GameItemData.Instance.GetItemType(i) == type)
            {
                return (1f - GameItemData.Instance.GetPivot(i)) * GameItemData.Instance.GetItemLength(i);
            }
        }
        return 0f;
    }

    /// <summary>
    /// Raises road difficulty by one step from the run distance and flags a reward part. Each
    /// threshold the distance has reached counts one: at 950, the thresholds 0, 200, 500 and 900
    /// are met, giving 4, so difficulty 3 goes to 4. Only one step is taken per call, even if the
    /// distance has passed several thresholds.
    /// </summary>
    public void CheckNextIsRewardGroup()
    {
        int runDistance = (int) GameData.Instance.m_RunDistance;
        List<int> thresholds = new List<int>()
        {
            0,
            200,
            500,
            900,
            1400,
            2000,
            2700
        };
        int roadDifficulty = GameData.Instance.roadDifficulty;
        int distanceDifficulty = 0;
        for (int i = 0; i < thresholds.Count; i++)
        {
            if (runDistance >= thresholds[i])
            {
                distanceDifficulty = i + 1;
            }
        }
        if (distanceDifficulty > roadDifficulty)
        {
            GameData.Instance.roadDifficulty++;
            // On the step that reaches 7, a reward part is added only when the number of started
            // parts is a multiple of 3.
            if (GameData.Instance.roadDifficulty >= 7)
            {
                GameData.Instance.roadDifficulty = 7;
                if (this.pastPartNum % 3 == 0)
                {
                    this.needRewardGroup = true;
                }
            }
            // Otherwise a reward part follows each difficulty step, unless the part just handed
            // out was already a reward or transition.
            else if (!this.LastRewardOrTransGroup)
            {
                this.needRewardGroup = true;
            }
            // The player's run speed is set to the new target speed, but not while flying.
            float playerTargetSpeed = PlayerController.Instance.GetPlayerTargetSpeed();
            if (!PlayerController.Instance.isFlying)
            {
                PlayerController.Instance.runSpeed = playerTargetSpeed;
            }
        }
    }

    /// <summary>
    /// Returns true and sets needTransGroup on every eighth straight road (8, 16, and so on),
    /// except when the current part is a reward part (66001 to 66004) or the last part was already
    /// a reward or transition.
    /// </summary>
    public bool CheckNextIsTransGroup()
    {
        if (RoadCreaterManager.Instance.StrightRoadID > 0 && RoadCreaterManager.Instance.StrightRoadID % 8 == 0)
        {
            if (nowPartId >= 66001 && nowPartId <= 66004)
            {
                Debug.Log("CheckNextIsTransGroup last is reward");
                return false;
            }
            if (!LastRewardOrTransGroup)
            {
                needTransGroup = true;
                return needTransGroup;
            }
        }
        return false;
    }

    /// <summary>
    /// Chooses the next part id. The first call during the run guide gives 10000. Otherwise a
    /// pending reward part comes first, then a pending transition, and each falls back to the first
    /// row's part id if the picked id has no rows. LastRewardOrTransGroup ends up true only on
    /// those two paths.
    /// </summary>
    public int GeneratePartId()
    {
        if (NoviceGuideManager.Instance.InRunGuide() && !hasGuided)
        {
            hasGuided = true;
            return 10000;
        }
        // Difficulty and reward are not checked while a transition is pending, so a reward part
        // cannot push the transition aside.
        if (!needTransGroup)
        {
            CheckNextIsRewardGroup();
        }
        // Cleared before the branches, so an ordinary part allows the next reward or transition
        // again.
        LastRewardOrTransGroup = false;
        if (needRewardGroup)
        {
            LastRewardOrTransGroup = true;
            needRewardGroup = false;
            List<int> rewardIds = new List<int>()
            {
                66001,
                66002,
                66003,
                66004
            };
            int partId = rewardIds[Random.Range(0, rewardIds.Count)];
            if (CustomsGroupDic.ContainsKey(partId))
            {
                return partId;
            }
            return CustomsGroupData.Instance.GetPartId(1);
        }
        if (needTransGroup)
        {
            LastRewardOrTransGroup = true;
            needTransGroup = false;
            List<int> transIds = new List<int>()
            {
                33001,
                33002
            };
            int transId = transIds[Random.Range(0, transIds.Count)];
            Debug.Log("Trans ID  transId : " + transId);
            if (CustomsGroupDic.ContainsKey(transId))
            {
                return transId;
            }
            return CustomsGroupData.Instance.GetPartId(1);
        }
        int roadDifficulty = GameData.Instance.roadDifficulty;
        // Difficulty above 7 is treated as 7.
        if (roadDifficulty >= 7)
        {
            roadDifficulty = 6 + Random.Range(0, 2);
            roadDifficulty = 7;
        }
        List<int> candidateIds = new List<int>();
        // A part's hardness is read from its first row only.
        foreach (int partId in CustomsGroupDic.Keys)
        {
            if (CustomsGroupData.Instance.GetPartHard(CustomsGroupDic[partId][0]) == roadDifficulty)
            {
                candidateIds.Add(partId);
            }
        }
        // Removing the current part means that, when other parts of that hardness exist, the same
        // part is not picked twice in a row.
        for (int i = candidateIds.Count - 1; i >= 0; i--)
        {
            if (candidateIds[i] == nowPartId)
            {
                candidateIds.Remove(nowPartId);
            }
        }
        if (candidateIds.Count > 0)
        {
            return candidateIds[Random.Range(0, candidateIds.Count)];
        }
        // With no part of this hardness other than the current one, the first row's part id is
        // used.
        return CustomsGroupData.Instance.GetPartId(1);
    }

    /// <summary>
    /// Places the given part's rows from roadPartIndex onward. Each item's start z is lastPos plus
    /// a random gap; if that passes nowMaxPosz, the method stops and returns nowMaxPosz, leaving
    /// the row for the next call. After the last row it returns that item's start plus its length,
    /// which tells CreateItemsMaxPos whether room is left for another part. An unknown part id
    /// returns nowMaxPosz at once.
    /// </summary>
    public float CreateItemsByPartId(int roadId)
    {
        if (CustomsGroupDic.ContainsKey(roadId))
        {
            List<int> rows = CustomsGroupDic[roadId];
            for (int i = roadPartIndex; i < rows.Count; i++)
            {
                // For example, a lastPos of 20 and a gap of 3 give 23, which is checked against
                // nowMaxPosz before anything is spawned.
                float startZ = lastPos + GetDeltaSpace(rows[i]);
                if (startZ > nowMaxPosz)
                {
                    return nowMaxPosz;
                }
                int itemIdByCustomID = GetItemIdByCustomID(rows[i]);
                float itemLength = GameItemData.Instance.GetItemLength(itemIdByCustomID);
                float pivot = GameItemData.Instance.GetPivot(itemIdByCustomID);
                // Spawned by the prefab name from the item table; a null result leaves the row
                // unplaced and goes on to the next one.
                Transform item = GameItemPool.Spawn(GameItemData.Instance.GetItemPrefabName(itemIdByCustomID), parentT);
                if (item == null)
                {
                    continue;
                }
                // m_ItemId is stored so CheckStartMove can later look up the obstacle's length and
                // pivot.
                if (item.GetComponent<NewItemBaseObstracle>() != null)
                {
                    item.GetComponent<NewItemBaseObstracle>().m_ItemId = itemIdByCustomID;
                }
                // Height is 0.8 by default, 3.8 for levitating rows, 0 for items 19 and 40, and -2
                // for items 54 to 57; later checks override earlier ones.
                var height = 0.8f;
                if (CustomsGroupData.Instance.GetLevitate(rows[i]) > 0)
                {
                    height = 3.8f;
                }
                if (itemIdByCustomID == 19 || itemIdByCustomID == 40)
                {
                    height = 0f;
                }
                if (itemIdByCustomID >= 54 & itemIdByCustomID <= 57)
                {
                    height = -2f;
                }
                // x comes from the row's lane, and z is moved forward by length times pivot; for
                // example, a start of 23, a length of 4 and a pivot of 0.5 put the transform at z
                // 25.
                item.localPosition = new Vector3(CustomsGroupData.Instance.GetUnitWay(rows[i]), height, startZ + itemLength * pivot);
                ResetCoinGroupsLocalPosition(itemIdByCustomID, item);
                item.localEulerAngles = ConvertTool.StringToVector3(GameItemData.Instance.GetLocalRotation(itemIdByCustomID), ';');
                int roadNum = GameItemData.Instance.GetRoadNum(itemIdByCustomID);
                // Items the table marks as spanning 2 lanes are snapped to x = 1 or -1 by the sign
                // of the row's lane, and 3-lane items are centered at x = 0.
                if (roadNum == 2)
                {
                    if (CustomsGroupData.Instance.GetUnitWay(rows[i]) > 0)
                    {
                        item.localPosition = new Vector3(1f, height, startZ + itemLength * pivot);
                    }
                    else
                    {
                        item.localPosition = new Vector3(-1f, height, startZ + itemLength * pivot);
                    }
                }
                if (roadNum == 3)
                {
                    item.localPosition = new Vector3(0f, height, startZ + itemLength * pivot);
                }
                // The row's special value makes the item move or sets its collapse direction, and
                // zero resets those flags on the recycled instance.
                float unitSpecial = CustomsGroupData.Instance.GetUnitSpecial(rows[i]);
                SetSpecialPro(item, unitSpecial);
                // Items 19 and 40 with a special value are turned 180° on Y from their table
                // rotation, and all their children are switched on.
                if(unitSpecial != 0f && (itemIdByCustomID == 19 || itemIdByCustomID == 40)){
                    item.localEulerAngles = ConvertTool.StringToVector3(GameItemData.Instance.GetLocalRotation(itemIdByCustomID), ';');
                    item.localEulerAngles += new Vector3(0f, 180f, 0f);
                            
                    for(int iii = 0; iii < item.childCount; iii++){
                        item.GetChild(iii).gameObject.SetActive(true);
                    }
                }
                
                item.gameObject.SetActive(true);
                // lastPos moves to this item's start, not its end, so the next gap is measured
                // from here.
                lastPos = startZ;
                RoadItemsList.Add(item);
                roadPartIndex++;
                if (i == rows.Count - 1)
                {
                    return lastPos + itemLength;
                }
            }
        }
        return nowMaxPosz;
    }

    /// <summary>
    /// True if any road item carries a NewItemBaseProps of type Airplane.
    /// </summary>
    public bool HasPlaneItems()
    {
        for (int i = 0; i < RoadItemsList.Count; i++)
        {
            if (RoadItemsList[i].GetComponent<NewItemBaseProps>() != null && RoadItemsList[i].GetComponent<NewItemBaseProps>().itemType == NewItemType.Airplane)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A nonzero value turns on movement at that speed for common, ladder and high-wall obstacles,
    /// coin groups and props. It also sets a collapse obstacle's angle to -90 when the value is
    /// exactly 1, and to 90 otherwise. Zero switches movement off, also on an obstacle found among
    /// the children. Pooled items keep their field values when reused, so the zero branch stops an
    /// instance that moved before from moving again.
    /// </summary>
    public void SetSpecialPro(Transform itemT, float sp)
    {
        if (sp != 0f)
        {
            if (itemT.GetComponent<NewItemBaseObstracle>() != null && 
                (itemT.GetComponent<NewItemBaseObstracle>().itemType == NewItemType.NewItem_CommonObstacle || 
                 itemT.GetComponent<NewItemBaseObstracle>().itemType == NewItemType.NewItem_LadderObstacle || 
                 itemT.GetComponent<NewItemBaseObstracle>().itemType == NewItemType.NewItem_HighWallObstacle))
            {
                itemT.GetComponent<NewItemBaseObstracle>().isMovingObstacle = true;
                itemT.GetComponent<NewItemBaseObstracle>().speed = sp;
            }
            if (itemT.GetComponent<CollapseObstracle>() != null)
            {
                if (sp == 1f)
                {
                    itemT.GetComponent<CollapseObstracle>().CollapseAngel = -90f;
                }
                else
                {
                    itemT.GetComponent<CollapseObstracle>().CollapseAngel = 90f;
                }
            }
            if (itemT.GetComponent<CoinGroup>() != null)
            {
                itemT.GetComponent<CoinGroup>().isMovingCoin = true;
                itemT.GetComponent<CoinGroup>().coinSpeed = sp;
            }
            if (itemT.GetComponent<NewItemBaseProps>() != null)
            {
                itemT.GetComponent<NewItemBaseProps>().isMovingObstacle = true;
                itemT.GetComponent<NewItemBaseProps>().speed = sp;
            }
        }
        else
        {
            if (itemT.GetComponent<NewItemBaseObstracle>() != null)
            {
                itemT.GetComponent<NewItemBaseObstracle>().isMovingObstacle = false;
            }
            if (itemT.GetComponentInChildren<NewItemBaseObstracle>() != null)
            {
                itemT.GetComponentInChildren<NewItemBaseObstracle>().isMovingObstacle = false;
            }
            if (itemT.GetComponent<CoinGroup>() != null)
            {
                itemT.GetComponent<CoinGroup>().isMovingCoin = false;
            }
            if (itemT.GetComponent<NewItemBaseProps>() != null)
            {
                itemT.GetComponent<NewItemBaseProps>().isMovingObstacle = false;
            }
        }
    }

    /// <summary>
    /// Fills the road up to maxPos. A new part is chosen when there is none, the current one is
    /// used up, or a transition is pending. The new part's first item starts after a gap of 8 for
    /// parts 33001/33002 and 5 for others. Items are then placed, and while the result is still
    /// short of maxPos the method calls itself, which starts the next part. The recursion ends once
    /// a placement returns nowMaxPosz or more.
    /// </summary>
    public void CreateItemsMaxPos(float maxPos)
    {
        if (nowPartId == 0 || roadPartIndex > roadPartNum - 1 || needTransGroup)
        {
            nowPartId = GeneratePartId();
            if (CustomsGroupDic.ContainsKey(nowPartId))
            {
                roadPartNum = CustomsGroupDic[nowPartId].Count;
                roadPartIndex = 0;
                pastPartNum++;
                if (nowPartId == 33001 || nowPartId == 33002)
                {
                    lastPos += 8f;
                }
                else
                {
                    lastPos += 5f;
                }
            }
        }
        nowMaxPosz = maxPos;
        while (CreateItemsByPartId(nowPartId) < nowMaxPosz)
        {
            CreateItemsMaxPos(nowMaxPosz);
        }
    }

    /// <summary>
    /// Despawns road items whose local z is behind maxPos. They are gathered first and removed
    /// afterwards, because removing from RoadItemsList while walking it by index would skip the
    /// element after each removal.
    /// </summary>
    public void RemoveItemsInRoad(float maxPos)
    {
        List<Transform> toRemove = new List<Transform>();
        toRemove.Clear();
        for (int i = 0; i < RoadItemsList.Count; i++)
        {
            if (RoadItemsList[i].localPosition.z < maxPos)
            {
                toRemove.Add(RoadItemsList[i]);
            }
        }
        for (int j = 0; j < toRemove.Count; j++)
        {
            GameItemPool.Despawn(toRemove[j]);
            RoadItemsList.Remove(toRemove[j]);
        }
        toRemove.Clear();
    }
    /// <summary>
    /// Despawns every road item and resets the part state; nowPartId 0 forces a new part on the
    /// next CreateItemsMaxPos, whose first item then starts beyond 16 plus the part gap.
    /// </summary>
    public void RemoveAllItmes()
    {
        for (int i = 0; i < RoadItemsList.Count; i++)
        {
            GameItemPool.Despawn(RoadItemsList[i]);
        }
        RoadItemsList.Clear();
        lastPos = 16f;
        nowPartId = 0;
        roadPartNum = 0;
        roadPartIndex = 0;
    }

    /// <summary>
    /// Lays out the children of coin-group items by item id and switches each one on; other ids are
    /// left as spawned.
    /// </summary>
    public void ResetCoinGroupsLocalPosition(int itemId, Transform coinParent)
    {
        switch (itemId)
        {
            case 41:
                // Item 41 is a straight row, 1.5 apart in z at height 0.4, so the children sit at
                // z 0, 1.5, 3 and so on.
                for (int i = 0; i < coinParent.childCount; i++)
                {
                    coinParent.GetChild(i).gameObject.SetActive(true);
                    coinParent.GetChild(i).localPosition = new Vector3(0f, 0.4f, 1.5f * i);
                }
                break;
            case 42:
                // Item 42 follows the player's jump arc, and the layout is applied only when the
                // group has exactly as many children as points (nine).
                List<Vector3> arcPoints = GenerateJumpCoinPosVec();
                if (arcPoints.Count == coinParent.childCount)
                {
                    for (int j = 0; j < coinParent.childCount; j++)
                    {
                        coinParent.GetChild(j).gameObject.SetActive(true);
                        coinParent.GetChild(j).localPosition = arcPoints[j];
                    }
                }
                break;
            case 43:
                // In item 43, children 1 and 2 shift to x -0.95 and -2, so the row bends left
                // along its length; child 0 and any child past 2 stay at x 0.
                for (int k = 0; k < coinParent.childCount; k++)
                {
                    coinParent.GetChild(k).gameObject.SetActive(true);
                    float x = 0f;
                    if (k == 1)
                    {
                        x = -0.95f;
                    }
                    if (k == 2)
                    {
                        x = -2f;
                    }
                    coinParent.GetChild(k).localPosition = new Vector3(x, 0.4f, 1.5f * k);
                }
                break;
            case 44:
                // Item 44 mirrors item 43, bending right to x 0.95 and 2.
                for (int l = 0; l < coinParent.childCount; l++)
                {
                    coinParent.GetChild(l).gameObject.SetActive(true);
                    float x = 0f;
                    if (l == 1)
                    {
                        x = 0.95f;
                    }
                    if (l == 2)
                    {
                        x = 2f;
                    }
                    coinParent.GetChild(l).localPosition = new Vector3(x, 0.4f, 1.5f * l);
                }
                break;
            case 58:
                // Item 58 has three columns of four coins, 1.5 apart: two at x = 0.46 and -0.46,
                // and a higher one at the center. Child k takes entry k, which covers twelve
                // children.
                List<Vector3> threeColumns = new List<Vector3>()
                {
                    new Vector3(0.46f,0.42f,0),
                    new Vector3(0.46f,0.42f,1.5f),
                    new Vector3(0.46f,0.42f,3),
                    new Vector3(0.46f,0.42f,4.5f),
                    new Vector3(-0.46f,0.42f,0),
                    new Vector3(-0.46f,0.42f,1.5f),
                    new Vector3(-0.46f,0.42f,3),
                    new Vector3(-0.46f,0.42f,4.5f),
                    new Vector3(0,0.85f,0),
                    new Vector3(0,0.85f,1.5f),
                    new Vector3(0,0.85f,3),
                    new Vector3(0,0.85f,4.5f),
                  
                };
                for (int k = 0; k < coinParent.childCount; k++)
                {
                    coinParent.GetChild(k).gameObject.SetActive(true);
                    
                    coinParent.GetChild(k).localPosition = threeColumns[k];
                }
                threeColumns.Clear();
                break;
            case 59:
                // Item 59 has four columns of four: a low center column, two higher side columns,
                // and a top center column; child k takes entry k, which covers sixteen children.
                List<Vector3> fourColumns = new List<Vector3>()
                {
                    new Vector3(0,0.35f,0),
                    new Vector3(0,0.35f,1.5f),
                    new Vector3(0,0.35f,3),
                    new Vector3(0,0.35f,4.5f),
                    new Vector3(0.46f,0.72f,0),
                    new Vector3(0.46f,0.72f,1.5f),
                    new Vector3(0.46f,0.72f,3),
                    new Vector3(0.46f,0.72f,4.5f),
                    new Vector3(-0.46f,0.72f,0),
                    new Vector3(-0.46f,0.72f,1.5f),
                    new Vector3(-0.46f,0.72f,3),
                    new Vector3(-0.46f,0.72f,4.5f),
                    new Vector3(0,1.08f,0),
                    new Vector3(0,1.08f,1.5f),
                    new Vector3(0,1.08f,3),
                    new Vector3(0,1.08f,4.5f),
                 
                  
                };
                for (int k = 0; k < coinParent.childCount; k++)
                {
                    coinParent.GetChild(k).gameObject.SetActive(true);
                    coinParent.GetChild(k).localPosition = fourColumns[k];
                }
                fourColumns.Clear();
                break;
        }
    }

    /// <summary>
    /// Samples nine points along the player's jump so the coins trace its arc. The jump rises to
    /// height jumpHeight under ACCELERATION_Y_GRAVITY and switches to ACCELERATION_Y_GRAVITY2 for the top
    /// fraction HEIGHT_SCALE_CHANGE_GRAVITY of that height, then lands symmetrically. Forward
    /// spacing uses the run speed, or the target speed while flying, and never drops below 12.
    /// </summary>
    public List<Vector3> GenerateJumpCoinPosVec()
    {
        int pointCount = 9;
        float gravity = PlayerController.ACCELERATION_Y_GRAVITY;
        float bandGravity = PlayerController.ACCELERATION_Y_GRAVITY2;
        float bandShare = PlayerController.HEIGHT_SCALE_CHANGE_GRAVITY;
        float jumpHeight = 1.1999999f;
        float speed = PlayerController.Instance.runSpeed;
        if (PlayerController.Instance.isFlying)
        {
            speed = PlayerController.Instance.GetPlayerTargetSpeed();
        }
        if (speed <= 12f)
        {
            speed = 12f;
        }
        List<Vector3> points = new List<Vector3>();
        Vector3[] axes = new Vector3[]
        {
            Vector3.right,
            Vector3.up,
            Vector3.forward
        };
        List<float> forwardOffsets = new List<float>();
        List<float> heights = new List<float>();
        // bandHeight is the upper height band, bandTime the time to fall through it under the
        // second gravity, bandSpeed the speed at the band's edge, launchSpeed the take-off speed,
        // bandStartTime the time to reach the band, and peakTime the time to the peak.
        float bandHeight = jumpHeight * bandShare;
        float bandTime = Mathf.Sqrt(2f * bandHeight / bandGravity);
        float bandSpeed = Mathf.Sqrt(2f * bandHeight * bandGravity);
        float launchSpeed = Mathf.Sqrt(bandSpeed * bandSpeed + 2f * (jumpHeight - bandHeight) * gravity);
        float bandStartTime = (launchSpeed - bandSpeed) / gravity;
        float peakTime = bandStartTime + bandTime;
        // This is the forward distance over the whole jump, up and down. For example, a speed of
        // 12 and a rise time of 0.5 give 12 × 0.5 × 2 = 12, so the nine coins sit 1.5 apart.
        float jumpLength = speed * peakTime * 2f;
        for (int i = 0; i < pointCount; i++)
        {
            // Sample times split 0 to 2 × peakTime into eight steps. Samples up to bandStartTime
            // use the take-off arc, samples before peakTime + bandTime use the upper-band arc
            // around the peak, and later ones mirror the take-off arc about 2 × peakTime.
            float t = peakTime * 2f / (pointCount - 1) * i;
            if (t <= bandStartTime)
            {
                heights.Add(launchSpeed * t - gravity * t * t / 2f);
            }
            else if (t > bandStartTime && t < peakTime + bandTime)
            {
                float height = jumpHeight * (1f - bandShare);
                height += bandSpeed * (t - bandStartTime) - bandGravity * (t - bandStartTime) * (t - bandStartTime) / 2f;
                heights.Add(height);
            }
            else
            {
                heights.Add(launchSpeed * (peakTime * 2f - t) - gravity * (peakTime * 2f - t) * (peakTime * 2f - t) / 2f);
            }
        }
        for (int j = 0; j < pointCount; j++)
        {
            forwardOffsets.Add(jumpLength / (pointCount - 1) * j);
        }
        for (int k = 0; k < pointCount; k++)
        {
            // Each point is lifted 1.2 above the group's origin.
            points.Add(new Vector3(0f, 1.2f, 0f) + (axes[2] * forwardOffsets[k] + new Vector3(0f, heights[k], 0f)));
        }
        return points;
    }

    /// <summary>
    /// Clears any earlier flight coins and starts laying out new ones relative to the player's
    /// current local z.
    /// </summary>
    public void CreateStartFlyCoins()
    {
        for (int i = 0; i < FlyCoinsList.Count; i++)
        {
            GameItemPool.Despawn(FlyCoinsList[i]);
        }
        FlyCoinsList.Clear();
        StopCoroutine("DelayRemoveFlyCoins");
        startPosZ = PlayerController.Instance.transform.localPosition.z - 64f;
        flyCoinsCoroutine = StartCoroutine(DelayCreateFlyCoins());
    }

    /// <summary>
    /// Spawns ten "J1_99" groups one second apart, 96 apart in z, starting 32 behind startPosZ. For
    /// example, a player z of 1000 gives a startPosZ of 936 and groups at 904, 1000, 1096 and so
    /// on. Every child and grandchild is switched on, and each coin's first child animator then
    /// plays "double" or "single" to match the player's double-coin state at that moment.
    /// </summary>
    private IEnumerator DelayCreateFlyCoins()
    {
        int i = 0;
        
        while (i < 10)
        {
            Transform itemT = GameItemPool.Spawn("J1_99", parentT);
            itemT.localPosition = new Vector3(0f, 0f, startPosZ - 32f + 96 * i);
            FlyCoinsList.Add(itemT);
            itemT.gameObject.SetActive(true);
            for (int j = 0; j < itemT.childCount; j++)
            {
                itemT.GetChild(j).gameObject.SetActive(true);
                for (int k = 0; k < itemT.GetChild(j).childCount; k++)
                {
                    itemT.GetChild(j).GetChild(k).gameObject.SetActive(true);
                }
            }
            if (itemT.childCount > 0)
            {
                for (int l = 0; l < itemT.childCount; l++)
                {
                    if (!(itemT.GetChild(l).GetComponent<CoinProps>() == null) && itemT.GetChild(l).gameObject.activeInHierarchy)
                    {
                        if (!(itemT.GetChild(l).GetChild(0).GetComponent<Animator>() == null))
                        {
                            if (PlayerController.Instance.doubleCoin)
                            {
                                itemT.GetChild(l).GetChild(0).GetComponent<Animator>().Play("double");
                            }
                            else
                            {
                                itemT.GetChild(l).GetChild(0).GetComponent<Animator>().Play("single");
                            }
                        }
                    }
                }
            }
            yield return new WaitForSeconds(1f);
            i++;
        }
    }
    /// <summary>
    /// Stops further flight-coin spawning at once, then despawns the coins already placed half a
    /// second later.
    /// </summary>
    public void FlyCoinDisappear()
    {
        if (flyCoinsCoroutine != null)
        {
            StopCoroutine(flyCoinsCoroutine);
            flyCoinsCoroutine = null;
        }
        StopCoroutine("DelayRemoveFlyCoins");
        StartCoroutine("DelayRemoveFlyCoins");
    }

    private IEnumerator DelayRemoveFlyCoins()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < FlyCoinsList.Count; i++)
        {
            GameItemPool.Despawn(FlyCoinsList[i]);
        }
        FlyCoinsList.Clear();
        yield break;
    }

    /// <summary>
    /// In the z range from startPos to startPos + len, ends included, obstacle items are despawned
    /// and everything else is set down to height 0.8, the default height used by
    /// CreateItemsByPartId. As in RemoveItemsInRoad, despawning comes after the scan.
    /// </summary>
    public void RemoveItemsLength(float startPos, float len)
    {
        List<Transform> toRemove = new List<Transform>();
        toRemove.Clear();
        for (int i = 0; i < RoadItemsList.Count; i++)
        {
            if (RoadItemsList[i].localPosition.z >= startPos && RoadItemsList[i].localPosition.z <= startPos + len)
            {
                if (RoadItemsList[i].GetComponent<NewItemBaseObstracle>() != null || RoadItemsList[i].GetComponent<CollapseObstracle>() != null ||
                    RoadItemsList[i].GetComponent<GrowObstracle>() != null || RoadItemsList[i].GetComponent<RollingObstracle>() != null)
                {
                    toRemove.Add(RoadItemsList[i]);
                }
                else
                {
                    RoadItemsList[i].localPosition = new Vector3(RoadItemsList[i].localPosition.x, 0.8f, RoadItemsList[i].localPosition.z);
                }
            }
        }
        for (int j = 0; j < toRemove.Count; j++)
        {
            GameItemPool.Despawn(toRemove[j]);
            RoadItemsList.Remove(toRemove[j]);
        }
        toRemove.Clear();
    }

    /// <summary>
    /// Applies that to the 256 units ahead of the player's local z.
    /// </summary>
    public void RemoveDownItems()
    {
        float z = PlayerController.Instance.transform.localPosition.z;
        RemoveItemsLength(z, 256f);
    }

    /// <summary>
    /// Replays the coin animation as "double" or "single" on every active coin, on the road and in
    /// flight; all of it happens in the coroutine's first frame.
    /// </summary>
    public void SetDoubleCoinModelShow(bool doubleCoin)
    {
        StopCoroutine(DelayShowDoubleCoin(doubleCoin));
        StartCoroutine(DelayShowDoubleCoin(doubleCoin));
    }

    private IEnumerator DelayShowDoubleCoin(bool doubleCoin)
    {
        for (int i = 0; i < RoadItemsList.Count; i++)
        {
            if (RoadItemsList[i].childCount > 0)
            {
                for (int j = 0; j < RoadItemsList[i].childCount; j++)
                {
                    // A coin is a child carrying CoinProps whose own first child holds the
                    // Animator.
                    if (!(RoadItemsList[i].GetChild(j).GetComponent<CoinProps>() == null) && RoadItemsList[i].GetChild(j).gameObject.activeInHierarchy)
                    {
                        if (!(RoadItemsList[i].GetChild(j).GetChild(0).GetComponent<Animator>() == null))
                        {
                            if (doubleCoin)
                            {
                                RoadItemsList[i].GetChild(j).GetChild(0).GetComponent<Animator>().Play("double");
                            }
                            else
                            {
                                RoadItemsList[i].GetChild(j).GetChild(0).GetComponent<Animator>().Play("single");
                            }
                        }
                    }
                    
                }
            }
        }
        for (int k = 0; k < FlyCoinsList.Count; k++)
        {
            if (FlyCoinsList[k].childCount > 0)
            {
                for (int l = 0; l < FlyCoinsList[k].childCount; l++)
                {
                    if (!(FlyCoinsList[k].GetChild(l).GetComponent<CoinProps>() == null) && FlyCoinsList[k].GetChild(l).gameObject.activeInHierarchy)
                    {
                        if (!(FlyCoinsList[k].GetChild(l).GetChild(0).GetComponent<Animator>() == null))
                        {
                            if (doubleCoin)
                            {
                                FlyCoinsList[k].GetChild(l).GetChild(0).GetComponent<Animator>().Play("double");
                            }
                            else
                            {
                                FlyCoinsList[k].GetChild(l).GetChild(0).GetComponent<Animator>().Play("single");
                            }
                            
                        }
                    }
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Starts coin groups flagged as moving whose world z lies within the given range, ends
    /// included.
    /// </summary>
    public void CheckCoinGroupMove(float startPos, float endPos)
    {
        for (int i = 0; i < RoadItemsList.Count; i++)
        {
            CoinGroup coinGroup = RoadItemsList[i].GetComponent<CoinGroup>();
            if (!(coinGroup == null) && coinGroup.isMovingCoin)
            {
                if (coinGroup.transform.position.z >= startPos && coinGroup.transform.position.z <= endPos)
                {
                    coinGroup.CoinStartMove();
                }
            }
        }
    }

    /// <summary>
    /// Starts moving props and obstacles the same way, also by world z.
    /// </summary>
    public void CheckPropsAndObstracleInCarMove(float startPos, float endPos)
    {
        for (int i = 0; i < RoadItemsList.Count; i++)
        {
            NewItemBaseProps props = RoadItemsList[i].GetComponent<NewItemBaseProps>();
            if (props != null && props.isMovingObstacle)
            {
                if (props.transform.position.z >= startPos && props.transform.position.z <= endPos)
                {
                    props.PlayItemAnimation();
                }
            }
            NewItemBaseObstracle obstacle = RoadItemsList[i].GetComponent<NewItemBaseObstracle>();
            if (obstacle != null && obstacle.isMovingObstacle)
            {
                if (obstacle.transform.position.z >= startPos && obstacle.transform.position.z <= endPos)
                {
                    obstacle.PlayItemAnimation();
                }
            }
        }
    }

    /// <summary>
    /// Called for a moving obstacle. Its span is z plus or minus pivot times length, and moving
    /// coins, props and obstacles inside that span start moving. Then any moving obstacle at the
    /// same x whose back edge (z minus pivot times length) equals this span's end is animated and
    /// checked the same way, so a chain of abutting obstacles starts together. firstT must carry a
    /// NewItemBaseObstracle, and an m_ItemId of 0 returns at once.
    /// </summary>
    public void CheckStartMove(Transform firstT)
    {
       
     
        if (firstT.GetComponent<NewItemBaseObstracle>().m_ItemId == 0)
        {
            return;
        }
        float itemLength = GameItemData.Instance.GetItemLength(firstT.GetComponent<NewItemBaseObstracle>().m_ItemId);
        float pivot = GameItemData.Instance.GetPivot(firstT.GetComponent<NewItemBaseObstracle>().m_ItemId);
        float spanStart = firstT.position.z - pivot * itemLength;
        float spanEnd = firstT.position.z + pivot * itemLength;
        if (firstT.GetComponent<NewItemBaseObstracle>().isMovingObstacle)
        {
            CheckCoinGroupMove(spanStart, spanEnd);
            CheckPropsAndObstracleInCarMove(spanStart, spanEnd);
            for (int i = 0; i < RoadItemsList.Count; i++)
            {
                Transform item = RoadItemsList[i];
                if (!(item.GetComponent<NewItemBaseObstracle>() == null) && item.GetComponent<NewItemBaseObstracle>().m_ItemId != 0)
                {
                    float otherLength = GameItemData.Instance.GetItemLength(item.GetComponent<NewItemBaseObstracle>().m_ItemId);
                    float otherPivot = GameItemData.Instance.GetPivot(item.GetComponent<NewItemBaseObstracle>().m_ItemId);
                    float otherBackEdge = item.position.z - otherPivot * otherLength;
                    if (otherBackEdge == spanEnd)
                    {
                        if (item.position.x == firstT.position.x && item.GetComponent<NewItemBaseObstracle>().isMovingObstacle)
                        {
                            item.GetComponent<NewItemBaseObstracle>().PlayItemAnimation();
                            CheckStartMove(item);
                        }
                    }
                }
            }
        }
    }
}
