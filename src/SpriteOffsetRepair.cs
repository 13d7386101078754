/*
 * Editor button that shifts this object's world position by offset once per press.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class SpriteOffsetRepair : MonoBehaviour
{
    public Vector3 offset;
    
    [Button(ButtonSizes.Small)]
    public void Move()
    {
        transform.position += offset;
    }
}
