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

        // float.Parse throws on text that is not a number; by then the run has already resumed,
        // and any field parsed before the bad one keeps its new value.
        PlayerController.ACCELERATION_Y_GRAVITY = float.Parse(fieldG1.text);
        PlayerController.ACCELERATION_Y_GRAVITY2 = float.Parse(fieldG2.text);
        PlayerController.HEIGHT_SCALE_CHANGE_GRAVITY = float.Parse(fieldHScale.text);
    }

    public void Invoke_no()
    {
        objWin.SetActive(false);
        MonoSingletonBase<GameData>.Instance.pauseRun = false;
        PlayerController.Instance.PlayerResumeAnimation();
    }
}
