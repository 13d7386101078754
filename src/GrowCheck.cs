/*
 * When a collider tagged Item that carries a GrowObstracle enters this trigger, logs it and starts
 * that obstacle's item animation.
 */
using UnityEngine;


public class GrowCheck : MonoBehaviour {

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            if (col.GetComponent<GrowObstracle>() != null)
            {
                Debug.Log("GrowObstracle PlayItemAnimation");
                col.GetComponent<GrowObstracle>().PlayItemAnimation();
            }
        }

    }
}
