/*
 * Logs this object's name when a 2D collision begins with an object tagged Car, and does nothing
 * else.
 */
using UnityEngine;

public class PlayerCat : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Car"))
        {
            Debug.Log(gameObject.name);
        }
    }

}
