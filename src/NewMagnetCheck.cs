/*
 * When an Item-tagged collider enters this trigger, starts its NewItemBase absorb animation toward
 * this object's parent, or logs an error if the tagged object lacks NewItemBase.
 */
using UnityEngine;

public class NewMagnetCheck : MonoBehaviour {

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            if (col.GetComponent<NewItemBase>() == null)
            {
                Debug.Log("Error Tag !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!"+col.transform);
            }
            else
            {
                col.GetComponent<NewItemBase>().UseAbsorbAnim(gameObject.transform.parent);
            }
        }
    }
}
