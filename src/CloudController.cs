/*
 * Bobs a cloud up and down at a random speed, reversing about once per random interval.
 */
using UnityEngine;

public class CloudController : MonoBehaviour
{
    public Vector2 speedRange;      // 速度范围
    public Vector2 intervalRange;
    private float speed;            // 速度

    private float interval;
    private float floatTime;

    void Start()
    {
        speed = Random.Range(speedRange.x, speedRange.y);
        interval = Random.Range(intervalRange.x, intervalRange.y);
    }

    void Update()
    {
        transform.position += speed * Vector3.down * Time.deltaTime;

        // 浮动时间计时
        floatTime += Time.deltaTime;
        // Resetting to 0.2 keeps the test false until floatTime reaches interval, e.g. a flip
        // about every 2.8 s for interval 3; the first frame also flips, since floatTime starts at
        // 0.
        if (floatTime % interval < 0.1f)
        {
            floatTime = 0.2f;
            speed *= -1;
        }
    }
}
