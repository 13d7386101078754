/*
 * Plays a random pose on a menu Animator every 5 to 10 seconds from a coroutine started in Start;
 * HappyPlay and HappyEnd set jiaFei's local rotation to two fixed quaternions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIShowAnim : MonoBehaviour
{
   public Animator anim;
   public GameObject jiaFei;
    void Start()
    {
        // Overwrites any Animator assigned in the inspector with the one on this object.
        anim = GetComponent<Animator>();
        StartCoroutine(PlayRandomShowTimely());
    }
    public void HappyPlay()
    {
        jiaFei.transform.localRotation = Quaternion.identity;
    }
     public void HappyEnd()
    {
        jiaFei.transform.localRotation = new Quaternion(0,180,0,0);
    }
    public void PlayRandomShow()
    {
        // Integer Random.Range excludes the upper bound, so cases 0 to 5 are equally likely.
        switch (Random.Range(0, 6))
        {
            case 0:
              anim.Play("CaBoLi");
              break;
            case 1:
            anim.Play("Happy");
              break;
            case 2:
              anim.Play("ShenZhan");
              break;
            case 3:
              anim.Play("NaoTou");
              break;
            case 4:
            anim.Play("YuBei");
              break;
            case 5:
            anim.Play("Hand");
              break;

        }
    }

    IEnumerator PlayRandomShowTimely()
    {
        // Loops until this component is destroyed, which makes the Unity object test false.
        while(this)
        {
              yield return new WaitForSeconds(Random.Range(5f,10f));
              PlayRandomShow();
        }
    }

}
