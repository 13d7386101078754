/*
 * An obstacle that starts 2 units below its parent and rises to a height of 0.8 in 0.25 seconds
 * when animated.
 */
using UnityEngine;
using DG.Tweening;

public class GrowObstracle : NewItemBaseObstracle {
    
	public override void OnEnable()
	{
		transform.localPosition = new Vector3(0, -2, 0);
	}
	public override void PlayItemAnimation()
	{
		
		transform.DOLocalMoveY (0.8f, 0.25f);

	}
	/// <summary>
	/// In brole state the player leaves that state, the screen shows the effect and items are
	/// cleared from the player's z with length 32, and the obstacle hides. Otherwise the player
	/// dies with code 1.
	/// </summary>
	public override void GetItem (Transform colTrans)
	{
		if (PlayerController.Instance.m_broleState) {
			PlayerController.Instance.PlayerBroleChange (0);
			GameMainUI.Instance.ShowBaiPing ();
			ItemsCreateManager.Instance.RemoveItemsLength (PlayerController.Instance.transform.localPosition.z, 32);
			HideObj ();
		} else {
			PlayerController.Instance.PlayerDead (1);
		}

	}

}
