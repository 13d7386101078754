/*
 * Moves a rolling obstacle forward along its local z axis through a coroutine once
 * PlayItemAnimation starts it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RollingObstracle:NewItemBaseObstracle
{
    public override void PlayItemAnimation()
    {
        if (isMovingObstacle)
        {
            runDirect = Vector3.forward;
            // MovingCheck and ItemsCreateManager.CheckStartMove both start it: one roll, not two.
            StopAllCoroutines();
            StartCoroutine(MovingAndRollItem());
        }
    }

    #region 滚动障碍物携程

    public IEnumerator MovingAndRollItem()
    {
        // The loop ends once the object is deactivated; while the run is paused it keeps waiting
        // frame by frame without moving.
        while (gameObject.activeInHierarchy)
        {
            //如果暂停了游戏则障碍物的滑动暂停
            if (!MonoSingletonBase<GameData>.Instance.pauseRun)
            {
                transform.Translate(runDirect * speed * Time.smoothDeltaTime);
            }
            yield return 0;
        }
    }
    #endregion
}
