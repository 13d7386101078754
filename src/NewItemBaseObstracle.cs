/*
 * The default obstacle. It can move forward when triggered, and on touch it decides whether the
 * player passes, gets dizzy, breaks through or dies.
 */
using UnityEngine;
using System.Collections;

public class NewItemBaseObstracle : NewItemBase {

	public bool isMovingObstacle=false;

	public bool inMoving;
	public Transform chedeng;
	public float speed = 5f;
	public Vector3 runDirect = Vector3.forward;

	/// <summary>
	/// Starts only obstacles marked isMovingObstacle, and only once. It also shows chedeng when
	/// that is assigned.
	/// </summary>
	public override void PlayItemAnimation()
	{
		if (isMovingObstacle && !inMoving) {
			runDirect = Vector3.forward;
			inMoving = true;
            if (chedeng != null) {

                chedeng.gameObject.SetActive(true);
            }

		}
	}

	// Update is called once per frame
	public  void Update () {

		// Uses smoothDeltaTime and stops while the run is paused.
		if (!MonoSingletonBase<GameData>.Instance.pauseRun) {
			if (inMoving) {
				transform.Translate (runDirect * speed * Time.smoothDeltaTime);
			}
		}

	}

	public virtual void OnEnable()
	{
		inMoving = false;
	}

	public virtual void OnDisable(){
		
		inMoving = false;
        if (chedeng != null) {

            chedeng.gameObject.SetActive(false);
        }
	}


	public override void Init()
	{
		
		// Reactivates every child, which may have been switched off during earlier use.
		for (int i = 0, count = transform.childCount; i < count; ++i)
		{
			transform.GetChild (i).gameObject.SetActive (true);
		}

	}

	/// <summary>
	/// The checks run in order, and the first match returns: a roll passes a roll obstacle, and a
	/// high enough jump passes a jump obstacle. Then come dizziness on an edge hit during a lane
	/// change, immunity while flying, brole break-through, and finally death.
	/// </summary>
	public override void GetItem (Transform colTrans)
	{
		if (itemType == NewItemType.NewItem_RollObstacle || itemType ==NewItemType.NewItem_RollAndJumpObstacle) {
			if (colTrans.CompareTag ("Player") && (PlayerController.Instance.playerState == PlayerState.PlayerState_Roll)) {

				MonoSingletonBase<GameData>.Instance.AddRollTimes ();

				return;
			}
		}
		if (itemType == NewItemType.NewItem_JumpObstacle ||itemType ==NewItemType.NewItem_RollAndJumpObstacle) {
			
			// A jump counts only above a local height of 1.2, and never on obstacles whose name
			// contains "A1".
			if (colTrans.CompareTag ("Player") && (PlayerController.Instance.playerState == PlayerState.PlayerState_Jump) &&!transform.name.Contains("A1")) {
				if (PlayerController.Instance.transform.localPosition.y >1.2) {
					MonoSingletonBase<GameData>.Instance.AddJumpBlockNum (1);
					return;
				}
			}
		}
       // This edge check does not test the tag, so any collider reaches it.
       if (PlayerController.Instance.m_bChangeLane &&PlayerController.Instance.PlayerColliderItemEdge(transform))
        {
           
            Debug.Log("PlayerColliderItemEdge hero dizze transform: "+ transform);
            PlayerController.Instance.PlayerDizze();
            return;
        }



        if (PlayerController.Instance.playerState == PlayerState.PlayerState_Fly )
        {
            return;
        }
		if (PlayerController.Instance.m_broleState) {
			PlayerController.Instance.PlayerBroleChange (0);
			GameMainUI.Instance.ShowBaiPing ();
			ItemsCreateManager.Instance.RemoveItemsLength (PlayerController.Instance.transform.localPosition.z, 32);
		
			HideObj();
		} else {


			// Death needs a Player tag and a BoxCollider. The death code is 5 for ladder or high
			// wall, 4 if moving, 3 during a lane change, 2 if collapsing or lower than 2 units,
			// and 1 otherwise.
			if (colTrans.CompareTag("Player")&& transform.GetComponent<BoxCollider>()) {

                if (itemType == NewItemType.NewItem_LadderObstacle || itemType == NewItemType.NewItem_HighWallObstacle) {
                    PlayerController.Instance.PlayerDead(5);

                } else if (isMovingObstacle) {

					PlayerController.Instance.PlayerDead(4);

				} else if (PlayerController.Instance.m_bChangeLane) {

					PlayerController.Instance.PlayerDead(3);

				} else if (transform.GetComponent<CollapseObstracle>() || transform.GetComponent<BoxCollider> ().size.y < 2) {

					PlayerController.Instance.PlayerDead(2);


				} else {

					PlayerController.Instance.PlayerDead(1);

				}
			}
		}

		// Reached on every path that did not return early, including when nobody died.
		PlayObstacleSound ();


	}

	public void HideObj(){
		gameObject.SetActive (false);
	}
	public void PlayObstacleSound()
	{
	}

	IEnumerator DelayPlayDinosaurSound()
	{
		yield return new WaitForSeconds (0.2f);
	}

	public override void Reset ()
	{
		// Clears the hurt flag and reactivates the object for reuse.
		IsHertPlayer = false;

		gameObject.SetActive (true);
	}
}
