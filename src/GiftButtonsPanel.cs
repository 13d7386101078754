/*
 * Shows the gift panel, stacks its optional gift buttons vertically by what the player still
 * lacks, and opens the gift UI for a clicked button. Show turns panelObj on and then calls
 * ReflushButtonsShow, which asks NewPlayerData whether each of the novice, Mofashi and Degula
 * gifts applies. It then picks a y for each applicable button from posList, based on how many
 * buttons count in total.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

public class GiftButtonsPanel : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other code reaches the most recently awakened panel.
    /// </summary>
    public static GiftButtonsPanel Instance;
    public GameObject panelObj;
    public Button coinBtn;
    public Button jewelBtn;
    public Button noviceBtn;
    public Button mofashiBtn;
    public Button degulaBtn;
    /// <summary>
    /// Local y slots from top to bottom; each button keeps its current x.
    /// </summary>
    private List<float> posList=new List<float> { 150, 0, -150 }; 
    public void Awake () {
        Instance = this;
    }
    public void Show() {
        panelObj.SetActive(true);
        ReflushButtonsShow();
    }

    public void ReflushButtonsShow() {
        coinBtn.gameObject.SetActive(true);
        jewelBtn.gameObject.SetActive(true);
        // Coin and jewel count as two, so btnNum ends between 2 and 5.
        int btnNum = 2;
        if (NewPlayerData.Instance.GetNoviceGiftBuy() == 1) {
            noviceBtn.gameObject.SetActive(false);
        }
        else {
            btnNum++;
            noviceBtn.gameObject.SetActive(true);
        }
        if (NewPlayerData.Instance.HasMofashiRole()) {
            mofashiBtn.gameObject.SetActive(false);
        }
        else {
            btnNum++;
            mofashiBtn.gameObject.SetActive(true);
        }
        if (NewPlayerData.Instance.HasDegulaRole()) {
            degulaBtn.gameObject.SetActive(false);
        }
        else {
            btnNum++;
            degulaBtn.gameObject.SetActive(true);
        }
        // activeInHierarchy is false whenever a parent is inactive, so a button moves only if its
        // parents are active too.
        if (noviceBtn.gameObject.activeInHierarchy) {
            noviceBtn.transform.localPosition = new Vector3(noviceBtn.transform.localPosition.x, posList[0], 0);
        }

        if (mofashiBtn.gameObject.activeInHierarchy) {
            if (btnNum == 3) {      
                mofashiBtn.transform.localPosition = new Vector3(mofashiBtn.transform.localPosition.x,posList[0], 0);
            }else {            
                mofashiBtn.transform.localPosition = new Vector3(mofashiBtn.transform.localPosition.x,posList[1], 0);
            }
        }

        // With all three optional buttons btnNum is 5, and they take 150, 0 and -150; with only
        // Degula it is 3, and Degula takes the top slot, 150.
        if (degulaBtn.gameObject.activeInHierarchy) {
            if (btnNum == 3) {
                degulaBtn.transform.localPosition = new Vector3(degulaBtn.transform.localPosition.x,posList[0], 0);
            }
            if (btnNum == 4) {
                degulaBtn.transform.localPosition = new Vector3(degulaBtn.transform.localPosition.x,posList[1], 0);
            }
            if (btnNum == 5) {
                degulaBtn.transform.localPosition = new Vector3(degulaBtn.transform.localPosition.x,posList[2], 0);
            }
        }
        coinBtn.gameObject.SetActive(false);
        jewelBtn.gameObject.SetActive(false);
        noviceBtn.gameObject.SetActive(false);
        mofashiBtn.gameObject.SetActive(false);
        degulaBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// bid is cast straight to GiftType, so the value wired to each button must be a GiftType
    /// number.
    /// </summary>
    public void ClickGiftButton(int bid) {
        GameGiftUI.Instance.Show((GiftType)bid);
    }

}
