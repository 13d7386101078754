/*
 * Exposes an Animator field, ac, for assignment in the inspector.
 */
using UnityEngine;
public class Test3 : MonoBehaviour
{
  public Animator ac;
  private void Set()
  {
  }
}
