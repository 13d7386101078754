/*
 * Keeps gam2 active exactly while gam1 is unassigned or destroyed, checking every frame.
 */
using UnityEngine;

public class BeginScript : MonoBehaviour
{
    public GameObject gam1;
    public GameObject gam2;
   
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Unity's null test also treats a destroyed object as null.
        if (!gam1)
        {
            gam2.SetActive(true);
        }
        else
        {
            gam2.SetActive(false);
        }
        
    }
}
