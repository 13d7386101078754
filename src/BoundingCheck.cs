/*
 * Turns on its first child whenever this object's renderer leaves or enters camera view.
 */
using UnityEngine;

public class BoundingCheck : MonoBehaviour
{
    private void OnBecameInvisible()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    private void OnBecameVisible()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
