/*
 * Component for one building on the town map. It fills its name and speech lines from BuildingData
 * by id, and in the editor it writes placeholder rows back to a CSV. It also responds to clicks
 * and supplies world-space navigation points built from stored offsets. Range describes a
 * rectangle around the building as four distances, drawn as gizmos together with the navigation
 * points. Offsets are relative to the building's position, so the points move with the building.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Row shape that LoadData and SaveData exchange with BuildingData.
/// </summary>
public class Building
{
    public int id;
    public string name;
    public List<string> words;
}

public class BaseSLGBuilding : MonoBehaviour
{
    /// <summary>
    /// Edges are offsets from the building: x is the top edge, y the bottom, and z and w the two
    /// horizontal edges, as DrawRange uses them.
    /// </summary>
    [System.Serializable]
    public class Range
    {
        public Color color;

        [LabelText("上下左右")]
        public Vector4 range;

        /// <summary>
        /// Midpoint of the rectangle: range (2, -1, -3, 5) gives (1, 0.5, 0).
        /// </summary>
        public Vector3 centerOffset{
            get{
                return new Vector3(range.z + range.w,range.x + range.y,0)/2;
            }
        }

        /// <summary>
        /// Vertical extent, top minus bottom: 3 for the example above.
        /// </summary>
        public float size{
            get{
                return range.x - range.y;
            }
        }
    }

    [TitleGroup("表中数据"), LabelText("建筑ID")]
    public int id;
    [LabelText("建筑名称")]
    [TitleGroup("表中数据")]
    public string name;
    [TitleGroup("表中数据")]
    [LabelText("加菲猫会说的各种话")]
    public List<string> words;

    [TitleGroup("其他")]
    [LabelText("敲敲打打修理的大小")]
    public Range repairRange;

    [TitleGroup("其他")]
    [LabelText("修理这个建筑时摄像机镜头的大小")]
    public Range cameraRange;

    /// <summary>
    /// Offsets in the x-y plane relative to transform.position; GetClosestPoint and GetRandomPoint
    /// turn them into world points.
    /// </summary>
    [TitleGroup("其他")]
    [SerializeField]
    [LabelText("寻路点")]
    private Vector2[] pointOffsets;
    public Animator anim;

    void Start(){
        // With id 0, nothing is loaded and the serialized name and words are kept.
        if (id != 0)
            LoadData();
    }

    #region 编辑器功能

    [Button("默认寻路点", ButtonSizes.Small)]
    public void SetTempNavPoint()
    {
        // Checks this object and up to nine ancestors, and takes the first AnimObjectShow it
        // finds; that component's tempNavPoint becomes the single navigation offset, replacing any
        // existing offsets.
        int tempMaxCount = 0;
        for (Transform tempTran = transform; tempTran != null; tempTran = tempTran.parent)
        {
            tempMaxCount++;
            if (tempMaxCount > 10)
            {
                Debug.Log("no parent");
                return;
            }
            AnimObjectShow tempAnim = tempTran.GetComponent<AnimObjectShow>();
            if (tempAnim != null)
            {
                pointOffsets = new Vector2[1];
                pointOffsets[0] = (Vector2)(tempAnim.tempNavPoint.position - transform.position);
                return;
            }
        }
    }

    #region buttonLoadData

    [Button(ButtonSizes.Medium), TitleGroup("表中数据")]
    [GUIColor(0, 1, 0, 1)]
    public void LoadData(){
        // Overwrites name and words with the row stored for id.
        Building building = BuildingData.Instance.GetBuilding(id);
        name = building.name;
        words = building.words;
    }
    [Button(ButtonSizes.Medium), TitleGroup("表中数据")]
    [GUIColor(1, 0, 0, 1)]
    public void SaveData(){
        // Replaces name with the GameObject's name and words with three generated lines, stores
        // the row under id, and writes the whole table to Resources/NewData/BuildingData.csv under
        // the project data path.
        name = transform.name;
        words = new List<string>{
            "这是" + transform.name + "的1",
            "这是" + transform.name + "的2",
            "这是" + transform.name + "的3"
        };

        Building building = new Building(){
            id = id,
            name = name,
            words = words
        };
        BuildingData.Instance.SetBuilding(id,building);
        BuildingData.Instance.SetPropertyToFile(Application.dataPath + "/Resources/NewData/BuildingData.csv");
    }

    #endregion
    #endregion

    #region 动画
    public void Anim()
    {
        //把动画关掉，不然碎片从分解玩家点击建筑要播放建筑升级的动画
        anim.enabled = false;
    }
    #endregion

    #region 点击响应
    /// <summary>
    /// Re-enables the animator and deactivates the object; OnClickEffect then completes running
    /// tweens, plays a sound and reactivates it. An override that does not reactivate the object
    /// leaves the building hidden. The town cat then walks to the building.
    /// </summary>
    public void OnClick(){
        anim.enabled = true;
        gameObject.SetActive(false);
        OnClickEffect();
        SLGRoleController.instance.MoveTo(this);
    }
    protected virtual void OnClickEffect(){
        transform.DOComplete();
        AudioManger.Instance.PlaySound("FunctionPanel");
        gameObject.SetActive(true);
    }

    public virtual void OnLongPress(){
        Debug.Log("Long Press On" + transform.name);
    }
    #endregion

    #region name提供地图点
    /// <summary>
    /// Only offsets closer than 100 units to pos can be chosen; the nearest is returned as a world
    /// x-y point, and z is dropped. With none that close, or no offsets, the building's own point
    /// is returned.
    /// </summary>
    public Vector2 GetClosestPoint(Vector3 pos){
        Vector2 tempPos = new Vector2(pos.x,pos.y);
        float tempNearestDis = 100;
        int index = -1;
        for (int i = 0;i < pointOffsets.Length; i++){
            Vector2 tempmeshPos = new Vector2(pointOffsets[i].x + transform.position.x,pointOffsets[i].y + transform.position.y);
            float dis = Vector2.Distance(tempPos,tempmeshPos);
            if(dis < tempNearestDis){
                tempNearestDis = dis;
                index = i;
            }
        }
        if(index < 0)
            return Vector2AddVector3(Vector2.zero,transform.position);
        return Vector2AddVector3(pointOffsets[index],transform.position);
    }

    public Vector2 GetRandomPoint(){
        // Random.Range with int bounds excludes the upper bound, so every offset can be picked.
        Vector2 randomVector = pointOffsets[Random.Range(0,pointOffsets.Length)];

        return Vector2AddVector3(randomVector,transform.position);
    }

    private Vector2 Vector2AddVector3(Vector2 v2 , Vector3 v3){
        return new Vector2(v2.x + v3.x,v2.y + v3.y);
    }
    #endregion

    #region 编辑器辅助
    void OnDrawGizmosSelected(){
        DrawRange(repairRange);
        DrawRange(cameraRange);
        DrawPoint();
    }
    /// <summary>
    /// Corners are (z, x), (w, x), (z, y) and (w, y) relative to the building; subtracting
    /// Vector3.left and Vector3.down adds right and up.
    /// </summary>
    private void DrawRange(Range item){
        if(item == null)
            return;
        Gizmos.color = item.color;
        Vector3 tempPos1 = transform.position + Vector3.up * item.range.x - Vector3.left * item.range.z ;
        Vector3 tempPos2 = transform.position + Vector3.up * item.range.x + Vector3.right * item.range.w;
        Vector3 tempPos3 = transform.position - Vector3.down * item.range.y - Vector3.left * item.range.z ;
        Vector3 tempPos4 = transform.position - Vector3.down * item.range.y + Vector3.right * item.range.w;
        Gizmos.DrawLine(tempPos1,tempPos2);
        Gizmos.DrawLine(tempPos3,tempPos4);
        Gizmos.DrawLine(tempPos1,tempPos3);
        Gizmos.DrawLine(tempPos2,tempPos4);
        Gizmos.DrawSphere(transform.position + new Vector3(item.centerOffset.x,item.centerOffset.y),0.05f);
    }
    private void DrawPoint(){
        if(pointOffsets == null)
            return;
        foreach(var v2 in pointOffsets){
            Gizmos.color = Color.blue;
            // Points are drawn at the building's z so they lie in its plane.
            Gizmos.DrawSphere(new Vector3(v2.x + transform.position.x,v2.y + transform.position.y,transform.position.z),0.05f);
        }
    }
    #endregion



    
}
