/*
 * A collectible coin that spins in place and, when the player touches it, adds coins, plays a
 * sound and the pickup effect, and hides itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinProps : NewItemBaseProps {

	public CoinProps(){
		
	}
	public override void Init()
	{
		base.Init ();
	}
	public override void OnEnable()
	{
		base.OnEnable ();
		// If a child has an Animator, it restarts the "single" state each time the coin is
		// enabled.
		if (GetComponentInChildren<Animator> () != null) {
			
			GetComponentInChildren<Animator>().Play("single");
		}
	}

	public void Update()
	{
		// Spins at 200 degrees per second around the local up axis.
		transform.Rotate (-200*Time.deltaTime*Vector3.up);
	}

	public override void GetItem (  Transform colTrans)
	{
		if (colTrans.CompareTag("Player")) {

            int usedSoundIndex = MonoSingletonBase<GameData>.Instance.coinSoundIndex % 8 +1;
  
            MonoSingletonBase<GameData>.Instance.coinSoundIndex++;
			AudioManger.Instance.PlaySound ("getCoin5", 1, 0);
			// Double-coin mode adds 2 instead of 1, and flight coins get the same amount.
			if (PlayerController.Instance.doubleCoin) {
				MonoSingletonBase<GameData>.Instance.AddCoin (2);
				if (PlayerController.Instance.isFlying) {
					MonoSingletonBase<GameData>.Instance.AddFlyCoints (2);
				}
			} else {
				MonoSingletonBase<GameData>.Instance.AddCoin (1);
				if (PlayerController.Instance.isFlying) {
					MonoSingletonBase<GameData>.Instance.AddFlyCoints (1);
				}
			}
			// The pickup effect object is activated first, in case it is inactive, and then
			// played.
			if (!PlayerController.Instance.getCoin.gameObject.activeInHierarchy) {
				PlayerController.Instance.getCoin.gameObject.SetActive (true);
			}
			PlayerController.Instance.getCoin.Play ();

		}

		// This runs for any collider, not only the player.
		HideObj ();
	}

	/// <summary>
	/// Clears the spin so that a reused coin starts upright. The base OnDisable is not called.
	/// </summary>
	public override void OnDisable()
	{
		transform.localEulerAngles = Vector3.zero;
	}

	IEnumerator GetCoinEffect()
	{

		yield return new WaitForSeconds (0.5f);

		Reset ();
		HideObj ();
	}

	public override void Reset ()
	{
		base.Reset();
	}


    [ContextMenu("Remove children")]
    public void RemoveAllChildren()
    {
        // Collects children before detaching because detaching changes childCount.
        // DestroyImmediate lets the editor context-menu action work outside play mode.
        List<Transform> tempList = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            tempList.Add(transform.GetChild(i));
        }
        transform.DetachChildren();
        for (int j = 0; j < tempList.Count; j++)
        {
            DestroyImmediate(tempList[j].gameObject);
        }
    }
}
