/*
 * Confirm panel: CloseConfirmPanel plays the closing Animator state, and ConClose separately
 * deactivates the panel.
 */
using UnityEngine;

public class ConFirm : MonoBehaviour
{
    public static ConFirm intance;




    private Animator anim;

	void Start ()
    {
        anim = gameObject.GetComponent<Animator>();
    }
	
	void Update ()
    {
		
	}

    public void CloseConfirmPanel()
    {
        anim.Play("ConfirmBG_3");
    }

    public void ConClose()
    {
        this.gameObject.SetActive(false);
    }

}
