using UnityEngine;

public class ItemLight : MonoBehaviour {

	
	// Update is called once per frame
	public void Update () {
        transform.Rotate(-100 * Time.deltaTime * Vector3.forward);
    }
}
