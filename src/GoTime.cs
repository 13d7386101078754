/*
 * Replays the Animator's go1 state every five seconds by accumulating frame time.
 */
using UnityEngine;



public class GoTime : MonoBehaviour
{
    private Animator anim;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer>5f)
        {
            anim.Play("go1");
            // Resetting to zero rather than subtracting five drops the overshoot, so each interval
            // runs slightly over five seconds.
            timer = 0f;
        }
    }
}
