/*
 * Moves a coin group along runDirect each frame once it has been started, unless the run is
 * paused. Enabling or disabling the group stops it, so a reused group waits for CoinStartMove
 * again.
 */
using UnityEngine;

public class CoinGroup : MonoBehaviour {

    public bool isMovingCoin=false;
	public float coinSpeed;
	public bool inMoving;
	public Vector3 runDirect = Vector3.forward;
	public void OnEnable()
	{
		
		inMoving = false;
	}
	public void OnDisable(){
		
		inMoving = false;
	}
	public void Update () {

		if (!MonoSingletonBase<GameData>.Instance.pauseRun) {
			if (inMoving) {
				transform.Translate (runDirect * coinSpeed * Time.smoothDeltaTime);
			}
		}
	}

    /// <summary>
    /// Only groups marked isMovingCoin start, and a second call while moving does nothing. The
    /// group moves along local back at coinSpeed.
    /// </summary>
    public void CoinStartMove() {
        if (isMovingCoin && !inMoving) {
            runDirect = Vector3.back;
            inMoving = true;

        }
    }
	
}
