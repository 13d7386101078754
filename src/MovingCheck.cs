/*
 * When an Item-tagged collider with a NewItemBaseObstracle enters this trigger, plays its item
 * animation and hands its transform to ItemsCreateManager.CheckStartMove; GrowObstracle items are
 * skipped, and GrowCheck handles them.
 */
using UnityEngine;


public class MovingCheck : MonoBehaviour {

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            if (col.GetComponent<NewItemBaseObstracle>() != null)
            {
                if (col.GetComponent<GrowObstracle>() == null)
                {
                    col.GetComponent<NewItemBaseObstracle>().PlayItemAnimation();
                    ItemsCreateManager.Instance.CheckStartMove(col.transform);
                }
            }
        }

    }
}
