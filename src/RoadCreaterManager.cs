/*
 * Spawns road segments from two named pools one after another, with a building group on most of
 * them, and later recycles the oldest segment with its buildings and items. Init fetches both
 * pools and lays two segments. Each CreateRandomRoad picks a straight or transition type, spawns
 * the prefab that RoadBuildNameData names for the current subject, and passes it to RoadNode.Init.
 * Init positions the segment against the current last entry of RoadList and calls back into
 * CreateBuild.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Segment lengths used to place and measure road segments; RoadNode reads the straight, transition
/// and StraightUD lengths.
/// </summary>
public class RoadConst
{
    public static float RoadWidth = 10;
    public static float StraightRoadLength = 64;
    public static float StraightTransRoadLength = 32;
    public static float StraightUDRoadLength = 16;
    public static float TurnRoadRect = 30;
    public static float TurnRoadRadiusMiddle = 25;
    public static float TrapRoadWidht = 50;
    public static float TrapRoadHeight = 34;
    public static float TrapRoadRadius = 23;
    public static float TrapStraightLength = 8;
}

public class RoadCreaterManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; RoadNode reaches RoadList and CreateBuild through it.
    /// </summary>
    public static RoadCreaterManager Instance;
    private SpawnPool RoadPool;
    private Transform RoadParent;
    private Transform RoadTran;
    private int RoadNums = 0;
    public List<Transform> RoadList = new List<Transform>();

    private SpawnPool BuildGroupPool;
    public List<Transform> BuildGroupList = new List<Transform>();
    

    /// <summary>
    /// Counts segments created since the last RemoveAllRoads and is incremented before each Init,
    /// so the first segment gets 1.
    /// </summary>
    public int StrightRoadID = 0;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        RoadList.Clear();
        BuildGroupList.Clear();
        RoadParent = transform;
        if (RoadPool == null)
        {
            RoadPool = PoolManager.Pools["RoadPool"];
        }
        if (BuildGroupPool == null)
        {
            BuildGroupPool = PoolManager.Pools["BuildGroupPool"];
        }

        // Two segments at start; the second is placed against the first.
        CreateRandomRoad();
        CreateRandomRoad();
    }
    
	public void CreateRandomRoad() {
		RoadType roadType = RoadType.RoadType_Straight;
		// When the next item group is a transition, the segment becomes the transition piece
		// leading away from the current subject, and the subject is switched right away, so the
		// prefab lookup below uses whatever subject RealChangeSubject leaves.
		if (ItemsCreateManager.Instance.CheckNextIsTransGroup())
        {
            if (GameData.Instance.roadSubject == 1)
            {  roadType = RoadType.RoadType_Straight1to2;}
            else
            {  roadType = RoadType.RoadType_Straight2to1;}
            GameData.Instance.RealChangeSubject();
        }

        string road = RoadBuildNameData.Instance.GetRoadPrefabName(GameData.Instance.roadSubject,(int)roadType);
		RoadTran = RoadPool.Spawn(road,RoadParent);
		RoadNums++;
        StrightRoadID++;
		RoadTran.GetComponent<RoadNode>().Init(roadType,GameData.Instance.roadSubject,StrightRoadID);
		// Added only after Init, because Init treats the current last entry as the segment to join
		// onto.
		RoadList.Add(RoadTran);
	}

	public void RemoveRoad() {
		StartCoroutine(DelayRemoveRoad());
    }

	/// <summary>
	/// After two seconds, recycles the oldest segment only when the runner is not dead and more than
	/// four are in the list.
	/// </summary>
	IEnumerator DelayRemoveRoad()
	{
		yield return new WaitForSeconds(2);
		if(PlayerController.Instance.playerState == PlayerState.PlayerState_Dead){
			yield break;
		}
		if (RoadList.Count > 4)
		{
			// Buildings and items are cleared while RoadList[0] is still in the list; items are
			// cleared up to that segment's far z.
			RemoveBuildsInNode(RoadList [0].GetComponent<RoadNode> ());
			ItemsCreateManager.Instance.RemoveItemsInRoad(RoadList [0].GetComponent<RoadNode> ().roadMaxPosZ);
			RoadPool.Despawn(RoadList[0]);
			RoadList.Remove(RoadList[0]);
		}
	}

    /// <summary>
    /// Despawns everything and resets both counters, so a following Init numbers from 1 again and
    /// places its first segment at the origin, since RoadList is empty.
    /// </summary>
    public void RemoveAllRoads()
    {
        //remove road
        for (int i = 0; i < RoadList.Count; i++)
        {
            RoadPool.Despawn(RoadList[i]);
        }
        RoadList.Clear();
        //remove building
        for (int i = 0; i < BuildGroupList.Count; i++)
        {
            BuildGroupPool.Despawn(BuildGroupList[i]);
        }
        BuildGroupList.Clear();

        ItemsCreateManager.Instance.RemoveAllItmes();

        StrightRoadID = 0;
        RoadNums = 0;
    }
    
    /// <summary>
    /// The building group copies the segment's local pose and stores the segment in inNode, which
    /// RemoveBuildsInNode matches against.
    /// </summary>
    public void CreateBuild(RoadNode rNode)
    {
        string buildName = RoadBuildNameData.Instance.GetBuildPrefabName(rNode.subjectId, (int) rNode.roadType);
        Transform trans = BuildGroupPool.Spawn(buildName,RoadParent);
		trans.GetComponent<BuildGroup>().inNode = rNode;
		trans.localEulerAngles = rNode.transform.localEulerAngles;
		trans.localPosition = rNode.transform.localPosition;
        BuildGroupList.Add(trans);
    }

	public void RemoveBuildsInNode(RoadNode rd)
	{
		for (int i = 0; i < BuildGroupList.Count; i++)
		{
			if (BuildGroupList[i].GetComponent<BuildGroup>().inNode == rd)
			{
				BuildGroupPool.Despawn(BuildGroupList[i]);
				BuildGroupList.Remove(BuildGroupList[i]);
			}
		}
	}
    
    /// <summary>
    /// Returns true as soon as any live building group has canFly false, and false for an empty
    /// list.
    /// </summary>
    public bool HasCaveBuilding()
    {
        for (int i = 0; i < BuildGroupList.Count; i++)
        {
            if (!BuildGroupList[i].GetComponent<BuildGroup>().canFly)
                return true;
        }

        return false;
    }
}
