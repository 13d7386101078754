/*
 * Closes the explanation overlay and brings PlayerButton back, undoing LightButton's panel
 * handlers.
 */
using UnityEngine;

public class OutAllExplain : MonoBehaviour
{
    /// <summary>
    /// 解释界面填充
    /// </summary>
    public GameObject explainBG;

    public GameObject PlayerButton;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The item panels inside explainBG stay as they were; the next LightButton handler sets them
    /// again.
    /// </summary>
    public void Button_OutAll()
    {
        explainBG.SetActive(false);
        PlayerButton.SetActive(true);
    }
}
