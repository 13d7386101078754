/*
 * Places one spawned road segment at the end of the chain and registers what belongs to it. Init
 * reads the last segment in RoadCreaterManager.RoadList and asks GetJointPos where that segment
 * ends. It then puts itself there, facing +z. Finally it records its far z, asks
 * ItemsCreateManager for items up to that z, and requests a building group unless it is a
 * transition segment.
 */
using PathologicalGames;
using UnityEngine;

/// <summary>
/// 一个组合节点，也就是一个道路节点。
/// </summary>
public class RoadNode : MonoBehaviour
{
	[Tooltip("道路类型")] public RoadType roadType;
	public int straightId;
	public int BigId;
	/// <summary>
	/// Unit direction the segment runs in; only (0,0,1) is assigned here, and GetJointPos scales it
	/// by the previous segment's length.
	/// </summary>
	public Vector3 RoadNodeDirection = new Vector3(0, 0, 0);
	public int subjectId = 1;
	/// <summary>
	/// Start z plus segment length; RoadCreaterManager clears items up to this z when the segment
	/// is recycled.
	/// </summary>
	public float roadMaxPosZ;

    public void Init(RoadType type,int subjectID,int sid)
	{
		roadType = type;
        subjectId = subjectID;
		straightId = sid;
		RoadNode LastNode = null;
        if (RoadCreaterManager.Instance.RoadList.Count > 0)
        {
            LastNode = RoadCreaterManager.Instance.RoadList[RoadCreaterManager.Instance.RoadList.Count - 1].GetComponent<RoadNode>();
        }
		// With an empty list, the segment sits at the origin facing +z.
		if(LastNode == null){
			transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			transform.localPosition = Vector3.zero;
			RoadNodeDirection = new Vector3 (0, 0, 1);
		}else{
				Vector3 LastPosDir = LastNode.RoadNodeDirection;
				RoadType LastRoadType = LastNode.roadType;
				Vector3 LastPos = LastNode.transform.localPosition;
				Vector3 CurPos = GetJointPos (LastNode,(int)PlayerController.Instance.playLane);
				switch (type)
				{
                        case RoadType.RoadType_Straight:
                        case RoadType.RoadType_StraightUD:
                    case RoadType.RoadType_Disaster1:
					case RoadType.RoadType_Disaster2:
                    case RoadType.RoadType_Straight1to2:
					    case RoadType.RoadType_Straight2to1:
						transform.localPosition = CurPos;
						if (LastPosDir.x == 0 && LastPosDir.z == 1)
						{
							if (type == RoadType.RoadType_StraightUD)
							{
								// StraightUD is moved forward by half its length: with 16 it sits
								// at CurPos.z + 8.
								transform.localPosition = CurPos + new Vector3(0, 0, RoadConst.StraightUDRoadLength / 2);
							}
							transform.localEulerAngles = new Vector3(0, 0, 0);
							RoadNodeDirection = new Vector3(0, 0, 1);
						}
						break;
				}
		}
		// A Straight segment starting at z 64 gets roadMaxPosZ 128; every other type adds 32, so
		// one starting at z 128 ends at 160.
		if (type == RoadType.RoadType_Straight)
		{
			roadMaxPosZ = transform.localPosition.z + RoadConst.StraightRoadLength;
			ItemsCreateManager.Instance.CreateItemsMaxPos(transform.localPosition.z + RoadConst.StraightRoadLength);
		}
		else
		{
			roadMaxPosZ = transform.localPosition.z + RoadConst.StraightTransRoadLength;
			ItemsCreateManager.Instance.CreateItemsMaxPos(transform.localPosition.z + RoadConst.StraightTransRoadLength);
		}
        
		// Transition segments get no building group.
		if (type == RoadType.RoadType_Straight1to2 || type == RoadType.RoadType_Straight2to1)
		{
			
		}
		else
		{
			RoadCreaterManager.Instance.CreateBuild(this);
		}
	}

	/// <summary>
	/// The joint is the previous segment's position moved along its direction by 64 for Straight
	/// and 32 for the two transition types. For example, a Straight segment at (0,0,64) facing +z
	/// gives (0,0,128). Any other previous type yields Vector3.zero.
	/// </summary>
	public Vector3 GetJointPos (RoadNode LastNode, int Trapdir = 0)
	{
		Vector3 LastPosDir = LastNode.RoadNodeDirection;
		RoadType LastRoadType = LastNode.roadType;
		Vector3 LastPos = LastNode.transform.localPosition;
		if (LastRoadType == RoadType.RoadType_Straight)
		{
			return LastPos + new Vector3(LastPosDir.x * RoadConst.StraightRoadLength, LastPosDir.y * RoadConst.StraightRoadLength,
					LastPosDir.z * RoadConst.StraightRoadLength);
		}

		if (LastRoadType == RoadType.RoadType_Straight1to2 || LastRoadType == RoadType.RoadType_Straight2to1)
		{
			return LastPos + new Vector3(LastPosDir.x * RoadConst.StraightTransRoadLength, LastPosDir.y * RoadConst.StraightTransRoadLength,
					   LastPosDir.z * RoadConst.StraightTransRoadLength);
		}

		return Vector3.zero;
	}
}
