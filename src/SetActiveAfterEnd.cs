/*
 * Deactivates the animator's GameObject when the animator leaves the state that carries this
 * behaviour.
 */
using UnityEngine;

public class SetActiveAfterEnd : StateMachineBehaviour
{
    override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SetActive(false);
    }
}
