/*
 * Debug panel for tuning jump gravity. Invoke_show pauses the run and the player animation and
 * opens objWin. ShowWinUI fills the fields with the current PlayerController static values.
 * Invoke_yes and Invoke_no both close the panel and resume, and Invoke_yes also writes the edited
 * values back.
 */
using UnityEngine;
using UnityEngine.UI;

public class FenmetroTest : MonoBehaviour {

    private bool ShowWin = false;
    public GameObject objWin = null;
    public InputField fieldG1 = null;
    public InputField fieldG2 = null;
    public InputField fieldHScale = null;

	// Use this for initialization
	void Start () {

        objWin.SetActive(false);
	}

    public void ShowWinUI()
    {
        fieldG1.text = PlayerController.ACCELERATION_Y_GRAVITY.ToString();
        fieldG2.text = PlayerController.ACCELERATION_Y_GRAVITY2.ToString();
        fieldHScale.text = PlayerController.HEIGHT_SCALE_CHANGE_GRAVITY.ToString();
    }

    public void Invoke_show()
    {
        MonoSingletonBase<GameData>.Instance.pauseRun = true;
        PlayerController.Instance.PlayerPauseAnimation();
        objWin.SetActive(true);
    }

    public void Invoke_yes()
    {
        objWin.SetActive(false);
        MonoSingletonBase<GameData>.Instance.pauseRun = false;
        PlayerController.Instance.PlayerResumeAnimation();

        // Text that is not a number in any field leaves all three values as they were.
        float g1, g2, hScale;
        if (float.TryParse(fieldG1.text, out g1) && float.TryParse(fieldG2.text, out g2) && float.TryParse(fieldHScale.text, out hScale))
        {
            PlayerController.ACCELERATION_Y_GRAVITY = g1;
            PlayerController.ACCELERATION_Y_GRAVITY2 = g2;
            PlayerController.HEIGHT_SCALE_CHANGE_GRAVITY = hScale;
        }
    }

    public void Invoke_no()
    {
        objWin.SetActive(false);
        MonoSingletonBase<GameData>.Instance.pauseRun = false;
        PlayerController.Instance.PlayerResumeAnimation();
    }
}
