/*
 * Switches between two scene lights to match GameData.roadSubject. Subject 1 enables Light1 and
 * subject 2 enables Light2; any other subject, or a missing light, leaves both as they are.
 */
using UnityEngine;

public class LightsController : MonoBehaviour {

    public static LightsController Instance;
    public Transform Light1;
    public Transform Light2;

    void Awake()
    {
        Instance = this;
    }


    public void ChangeSunjectLight()
    {
        if (MonoSingletonBase<GameData>.Instance.roadSubject == 1)
        {
            if (Light1 != null && Light2 != null)
            {
                Light1.gameObject.SetActive(true);
                Light2.gameObject.SetActive(false);
            }
        }
        else if (MonoSingletonBase<GameData>.Instance.roadSubject == 2)
        {
            if (Light1 != null && Light2 != null)
            {
                Light1.gameObject.SetActive(false);
                Light2.gameObject.SetActive(true);
            }
        }
    }
}
