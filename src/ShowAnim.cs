/*
 * Animation driver for one carousel character: Start caches the Animator and starts a loop that
 * every four seconds asks RolePreAndNext to replay a random show on the focused character. The
 * click handlers trigger the same replay, and one of them also sends an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowAnim : MonoBehaviour
{
    public static ShowAnim intance;
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        // Every carousel child carries this component, so each runs its own loop and PlayerS fires
        // once per child roughly every four seconds.
        StartCoroutine(PlayRandomShowTimely());
    }

    public void ButtonPlayer() {
        AdHelper.Instance.SendUmengEvent((int)UMengID.DailyPageClickPic, string.Empty, string.Empty, string.Empty);
        RolePreAndNext.instance.PlayerS();
    }
    public void ShowPlay() {
        RolePreAndNext.instance.PlayerS();
    }

    public void PlayRandomShow() {
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 4:
                anim.Play("Show1");
                break;
            case 0:
                anim.Play("Show2");
                break;
            case 1:
                anim.Play("Show3");
                break;
            case 2:
                anim.Play("Show4");
                break;
            case 3:
                anim.Play("Show5");
                break;
        }
    }


    IEnumerator PlayRandomShowTimely() {
        while (this) {
            yield return new WaitForSeconds(4f);
            ShowPlay();
        } 
    }
}
