/*
 * Listens for Lean Touch taps while enabled and casts a 2D ray at the tapped world point. When the
 * ray hits an object tagged SLGBuilding, it calls OnClick on the nearest BaseSLGBuilding on that
 * object or its ancestors.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean.Touch;

public class TapAnim : MonoBehaviour
{
    private void OnEnable()
    {
        // Hook into the OnFingerTap event
        LeanTouch.OnFingerTap += FingerTap;
    }

    private void OnDisable()
    {
        // Unhook into the OnFingerTap event
        LeanTouch.OnFingerTap -= FingerTap;
    }


    private void FingerTap(LeanFinger finger)
    {
        // A zero direction makes the raycast test only the point under the finger.
        var hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(finger.ScreenPosition), Vector2.zero);
        if (hit2D && hit2D.transform.CompareTag("SLGBuilding")) 
        {
        }
        else
        {
            return;
        }
        var slgBuilding = GetClosestBase(hit2D.transform);
        slgBuilding.OnClick();
    }

    BaseSLGBuilding GetClosestBase(Transform target) 
    {
        Transform currentTran = target;
        BaseSLGBuilding slgBuilding = null;
        // Walks up the hierarchy until a BaseSLGBuilding is found, returning null if the root is
        // passed without one.
        while (slgBuilding == null && currentTran != null)
        {
            slgBuilding = currentTran.gameObject.GetComponent<BaseSLGBuilding>();
            if (!slgBuilding) 
            {
                currentTran = currentTran.parent;
            }
        }
        return slgBuilding;
        
    }
}
