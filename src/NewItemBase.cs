/*
 * The contract every runner item implements: touch handling, animation, setup and reset, with an
 * optional absorb animation that does nothing by default.
 */
using UnityEngine;
public abstract class NewItemBase : MonoBehaviour {
   
	[HideInInspector]
	public bool isUseAbsorbing = false;

	public int m_ItemId;
	[HideInInspector]
	public bool IsHertPlayer = false;
	public NewItemType itemType= NewItemType.NewItem_CommonObstacle;
	public abstract void GetItem (Transform colTrans);
	public abstract void PlayItemAnimation();
	public virtual void UseAbsorbAnim(Transform target){}
	public abstract void Init ();

	public abstract void Reset ();
}
