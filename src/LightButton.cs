/*
 * Plays the Image_2 animation on request and switches an explanation overlay between four item
 * panels. Each Button_ handler shows explainBG, activates exactly one of FJ, Coin2, HuaBan and
 * XiTie, hides the other three, and hides PlayerButton. OutAllExplain's Button_OutAll closes the
 * overlay and restores PlayerButton.
 */
using UnityEngine;



public class LightButton : MonoBehaviour
{
    public static LightButton intance;

    private Animator anim;
    public GameObject explainBG;
    public GameObject FJ;
    public GameObject Coin2;
    public GameObject HuaBan;
    public GameObject XiTie;

    public GameObject PlayerButton;
    private int count;

    // Start is called before the first frame update
    void Start()
    {
        // anim is assigned only in Start, so ButtonLight depends on Start having run first.
        anim = GetComponent<Animator>();
        
    }
    public void ButtonLight()
    {
        anim.Play("Image_2");
    }

    public void Button_FJ()
    {
        explainBG.SetActive(true);
        Coin2.SetActive(false);
        HuaBan.SetActive(false);
        FJ.SetActive(true);
        XiTie.SetActive(false);
        PlayerButton.SetActive(false);

    }

    public void Button_Coin()
    {
        explainBG.SetActive(true);
        Coin2.SetActive(true);
        HuaBan.SetActive(false);
        FJ.SetActive(false);
        XiTie.SetActive(false);
        PlayerButton.SetActive(false);
    }

    public void Button_HuaBan()
    {
        explainBG.SetActive(true);
        Coin2.SetActive(false);
        HuaBan.SetActive(true);
        FJ.SetActive(false);
        XiTie.SetActive(false);
        PlayerButton.SetActive(false);
    }

    public void Button_XiTie()
    {
        explainBG.SetActive(true);
        Coin2.SetActive(false);
        HuaBan.SetActive(false);
        FJ.SetActive(false);
        XiTie.SetActive(true);
        PlayerButton.SetActive(false);
    }
}
