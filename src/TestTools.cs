/*
 * Editor context-menu helpers that clean up a hierarchy of coin and prop objects with
 * DestroyImmediate.
 */
using UnityEngine;

public class TestTools : MonoBehaviour {

    [ContextMenu("Remove Rigidbody From Coins")]
    public void RemoveRigidbody()
    {
        for (int i = 0; i < transform.childCount; i++)
        {          
            InterceptChild(transform.GetChild(i));
        }
    }

    /// <summary>
    /// Recurses depth-first and removes the Rigidbody from every descendant of trans, logging each
    /// name, but not from trans itself. So RemoveRigidbody leaves its direct children's own bodies
    /// in place.
    /// </summary>
    public void InterceptChild(Transform trans)
    {
        if (trans.childCount <= 0)
        {
            return;
        }
        for (int i = 0; i < trans.childCount; i++)
        {
            Rigidbody r = trans.GetChild(i).GetComponent<Rigidbody>();
            if (r != null)
            {
                Debug.Log(trans.GetChild(i).name);
                DestroyImmediate(r);
            }
            InterceptChild(trans.GetChild(i));
        }
    }

    [ContextMenu("Remove Unused Props")]
    public void RemoveUnUsedProps()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).childCount > 3)
            {
                // Only the fourth child is removed, and only when it is inactive; children with
                // three or fewer children are skipped.
                if (transform.GetChild(i).GetChild(3).gameObject.activeInHierarchy == false)
                {
                    DestroyImmediate(transform.GetChild(i).GetChild(3).gameObject);
                }
            }
        }
    }
}
