/*
 * TempCallBack hides the wordsWarningPanel held by SLGWarningController.instance.
 */
using UnityEngine;

public class WordsWarning : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void TempCallBack()
    {
        SLGWarningController.instance.wordsWarningPanel.SetActive(false);
    }
}
