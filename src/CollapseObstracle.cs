/*
 * An obstacle that falls over by tweening its local z rotation to CollapseAngel in 0.2 seconds.
 * OnEnable resets the rotation so that a reused obstacle stands upright again.
 */
using UnityEngine;
using DG.Tweening;

public class CollapseObstracle : NewItemBaseObstracle {
	public float CollapseAngel = 90f;

	public override void OnEnable()
	{
        transform.localEulerAngles = Vector3.zero;
    }

	public void PlayItemAnimationRotate()
	{
        transform.DOLocalRotate(new Vector3(0, 0, CollapseAngel), 0.2f);
	}
}
