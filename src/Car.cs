/*
 * Moves a car sprite along RoadManager's road graph. Each frame it steps toward the child point at
 * targetIndex, and on arrival it picks a random linked point other than the one it came from. At a
 * dead end it destroys itself and asks RoadManager for a replacement at an end point. The sprite
 * and flips follow the direction's quadrant, and contact with slower cars slows it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Car : MonoBehaviour
{
    public Sprite pc1;       // 朝左右两个方向
    public Sprite pc2;       // 朝前后两个方向

    [HideInInspector]
    public int currentIndex;  // 当前点
    [HideInInspector]
    public int targetIndex;   // 下一个点

    public Vector2 speedRange;   // 提供一个速度范围
    private float speed;         // 小车的速度

    SpriteRenderer sr;
    // 初始速度
    private float originalSpeed = 1.5f;

    void Start()
    {
        originalSpeed = Random.Range(speedRange.x, speedRange.y);
        speed = originalSpeed;

        sr = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // 移动
        Move();
    }
    /// <summary>
    /// 移动
    /// </summary>
    private void Move()
    {
        // 当前坐标 计算移动方向
        Vector3 dir = (RoadManager.instance.transform.GetChild(targetIndex).transform.position - transform.position).normalized;

        // 移动
        transform.position += dir * Time.deltaTime * speed;

        // 改变当前精灵
        ChangeSpriteDir(dir);

        // 判断距离
        if (Vector3.Distance(transform.position, RoadManager.instance.transform.GetChild(targetIndex).transform.position) < 0.1f)
        {
            // 获取下一个点
            List<int> list = RoadManager.instance.GetNearPoint(targetIndex, currentIndex);

            // 如果没有了
            if (list.Count == 0)
            {
                // An empty list means the only link out of this point leads back to where the car
                // came from, or there is none. Destroy takes effect at the end of the frame, and
                // the replacement keeps the car count steady.
                Destroy(this.gameObject);

                // 缺车
                RoadManager.instance.GenerateNewCar();
            }
            else    // 如果有
            {
                // 更新下标
                currentIndex = targetIndex;
                // 随机
                targetIndex = list[UnityEngine.Random.Range(0, list.Count)];
            }
        }
    }
    /// <summary>
    /// 改为当前方向精灵
    /// </summary>
    /// <param name="dir"></param>
    private void ChangeSpriteDir(Vector3 dir)
    {
        // Picks by quadrant: up-right uses pc1 unflipped, up-left pc1 flipped, down-right pc2
        // flipped and down-left pc2 unflipped. A direction with x or y exactly 0 matches no branch
        // and keeps the previous sprite.
        if (dir.x > 0 && dir.y > 0)
        {
            sr.flipX = false;
            sr.flipY = false;
            sr.sprite = pc1;
        }
        else if (dir.x > 0 && dir.y < 0)
        {
            sr.flipX = true;
            sr.flipY = false;
            sr.sprite = pc2;
        }
        else if (dir.x < 0 && dir.y > 0)
        {
            sr.flipX = true;
            sr.flipY = false;
            sr.sprite = pc1;
        }
        else if (dir.x < 0 && dir.y < 0)
        {
            sr.flipX = false;
            sr.flipY = false;
            sr.sprite = pc2;
        }
    }

    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the faster car of a pair slows, to 0.1, comparing base speeds; equal base speeds
        // leave both cars unchanged. Leaving contact with any car restores the base speed.
        if (collision.transform.CompareTag("Car"))
        {
            // 获得对方车速
            float otherSpeed = collision.gameObject.GetComponent<Car>().originalSpeed;

            // 如果自己车速大于对方车速
            if (otherSpeed < originalSpeed)
            {
                speed = 0.1f;
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Car"))
        {
            speed = originalSpeed;
        }
    }
}
