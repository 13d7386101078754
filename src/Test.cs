/*
 * Swaps a prepared cat model in for an existing one when Odin's inspector button runs Switch.
 * InitCat lifts some costume meshes up one level, puts every direct child on PlayerLayer, hides
 * all but the Bip001 skeleton and picks each mesh's material by a code in its name. Switch runs
 * InitCat for target and for each list pair, adds control components, and copies each original's
 * placement onto its replacement.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.UI;
using DG.Tweening;

public class Test : MonoBehaviour
{
    public GameObject original;
    public GameObject target;
    public RuntimeAnimatorController animController;
    public SLGController slgController;

    public Material mao;
    public Material conglin;
    public Material haidao;
    public Material lanqiu;
    public Material mofashi;
    public Material munaiyi;
    public Material napolun;
    public Material shengdan;
    public Material xibuniuzai;
    public Material xiha;
    public Material xingtiao;
    public Material xixuegui;
    public Material yongchi;

    /// <summary>
    /// Paired by index with cctargetJiafeimao; this list's Count drives the loop in Switch, so the
    /// target list must be at least as long.
    /// </summary>
    public List<GameObject> ccoriginalJiafeimao;

    public List<GameObject> cctargetJiafeimao;
    [Button("换")]
    void Switch()
    {
        InitCat(target.transform);
        target.AddComponent<SuitChange>();
        target.AddComponent<SLGRoleController>().moveSpeed = 2;
        slgController.cat = target;
        // Only local values are copied, so target lands on original's spot only when both share a
        // parent.
        target.transform.localScale = original.transform.localScale;
        target.transform.localRotation = original.transform.localRotation;
        target.transform.localPosition = original.transform.localPosition;
         // Transform.Find returns null when no child has that name, and this line then throws.
         original.transform.Find("WorldSpaceCanvas").SetParent(target.transform);

        for (int i = 0; i < ccoriginalJiafeimao.Count; i++)
        {
            InitCat(cctargetJiafeimao[i].transform);
            // changeOnStart is set to false here, while target's SuitChange keeps its default.
            cctargetJiafeimao[i].AddComponent<SuitChange>().changeOnStart=false;
            cctargetJiafeimao[i].AddComponent<ShowAnim>();
            // Reparenting comes first so the world position and rotation set next match the
            // partner, and the copied localScale is relative to the same parent.
            cctargetJiafeimao[i].transform.SetParent(ccoriginalJiafeimao[i].transform.parent);
            cctargetJiafeimao[i].transform.position = ccoriginalJiafeimao[i].transform.position;
            cctargetJiafeimao[i].transform.rotation = ccoriginalJiafeimao[i].transform.rotation;
            cctargetJiafeimao[i].transform.localScale = ccoriginalJiafeimao[i].transform.localScale;
            cctargetJiafeimao[i].transform.name = ccoriginalJiafeimao[i].transform.name;
        }
    }

    void InitCat(Transform catParent)
    {
        // For names containing FS, YC or XH, only the first child is lifted to be a direct child
        // of catParent, so the second loop below handles it as a costume mesh.
        foreach (Transform item in catParent)
        {
            if (item.name.Contains("FS") || item.name.Contains("YC") || item.name.Contains("XH"))
            {
                if (item.childCount > 0)
                {
                    item.GetChild(0).SetParent(item.parent);
                }
            }
        }


        foreach (Transform item in catParent)
        {
            item.gameObject.layer = LayerMask.NameToLayer("PlayerLayer");
            // Bip001 stays active with its Sphere001 child hidden and skips the material checks;
            // every other child is deactivated before its material is set.
            if (item.name == "Bip001")
            {
                item.Find("Sphere001").gameObject.SetActive(false);
                continue;
            }
            else
            {
                item.gameObject.SetActive(false);
            }

            // The checks run in order and are not exclusive, so the last match wins: a name such
            // as YC_J gets mao, then yongchi. Each matching child needs a SkinnedMeshRenderer.
            if (item.name.Contains("J"))
                item.GetComponent<SkinnedMeshRenderer>().material = mao;
            if (item.name.Contains("CL"))
                item.GetComponent<SkinnedMeshRenderer>().material = conglin;
            if (item.name.Contains("FS"))
                item.GetComponent<SkinnedMeshRenderer>().material = mofashi;
            if (item.name.Contains("HD"))
                item.GetComponent<SkinnedMeshRenderer>().material = haidao;
            if (item.name.Contains("LQ"))
                item.GetComponent<SkinnedMeshRenderer>().material = lanqiu;
            if (item.name.Contains("MNY"))
                item.GetComponent<SkinnedMeshRenderer>().material = munaiyi;
            if (item.name.Contains("NPL"))
                item.GetComponent<SkinnedMeshRenderer>().material = napolun;
            if (item.name.Contains("NZ"))
                item.GetComponent<SkinnedMeshRenderer>().material = xibuniuzai;
            if (item.name.Contains("CL"))
                item.GetComponent<SkinnedMeshRenderer>().material = conglin;
            if (item.name.Contains("SD"))
                item.GetComponent<SkinnedMeshRenderer>().material = shengdan;
            if (item.name.Contains("XH"))
                item.GetComponent<SkinnedMeshRenderer>().material = xiha;
            if (item.name.Contains("XT"))
                item.GetComponent<SkinnedMeshRenderer>().material = xingtiao;
            if (item.name.Contains("XXG"))
                item.GetComponent<SkinnedMeshRenderer>().material = xixuegui;
            if (item.name.Contains("YC"))
                item.GetComponent<SkinnedMeshRenderer>().material = yongchi;
        }
        // Needs an Animator on catParent; the controller goes to the model being prepared.
        catParent.GetComponent<Animator>().runtimeAnimatorController = animController;
    }
}
