/*
 * Lays out the active children of this RectTransform in a grid, recalculated every frame. The grid
 * has coloum columns and active count / coloum rows, rounded up. With coloum 2, three active
 * children and a 400×300 size, each cell is 200×150, and the third active child lands in column 0
 * of row 1; inactive children are skipped.
 */
using UnityEngine;

public class TruelyOpenSelfFit : MonoBehaviour
{

    private int ActiveChild
    {
        get
        {
            // Counts only children that are themselves active, ignoring their parents' state.
            int n = 0;
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                {
                    n++;
                }
            }
            return n;
        }
    }
    public int coloum = 2;


    public Vector2 upLeft;
    private RectTransform thisTransform;
    // Use this for initialization
    void Awake()
    {
        thisTransform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        int row = (ActiveChild + coloum - 1) / coloum;
        float itemWidth = thisTransform.sizeDelta.x / coloum;
        float itemHeight = thisTransform.sizeDelta.y / row;
        for (int i = 0, k = 0; i < transform.childCount; i++)
        {
            if (!transform.GetChild(i).gameObject.activeSelf)
                continue;
            Vector2 pos = thisTransform.anchoredPosition - new Vector2(thisTransform.sizeDelta.x / 2, -thisTransform.sizeDelta.y / 2); //把原点挪到左上角
            pos += new Vector2(itemWidth / 2, -itemHeight / 2); ;  //定位到格子中心
            ((RectTransform)transform.GetChild(i)).anchoredPosition = new Vector2(pos.x + (k % coloum) * itemWidth, pos.y - (k / coloum) * itemHeight);
            k++;
        }
    }
}
