/*
 * Shows a speech bubble near a character: Start turns this object toward the player and sets the
 * bubble's fixed pose. ShowWords sets the text and hides the bubble again after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleCloudController : MonoBehaviour
{
    public static RoleCloudController instance;

    public GameObject cloudParent;
    public Text cloudText;
    public GameObject player;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        transform.LookAt(player.transform);
        cloudParent.transform.Rotate(31, -190, 0);
        cloudParent.transform.localPosition = new Vector3(-0.91f, -0.14f, 4);
        cloudParent.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
    }

    /// <summary>
    /// 显示对话
    /// </summary>
    /// <param name="text">对话内容</param>
    public void ShowWords(string text)
    {
        cloudParent.SetActive(true);
        // Cancels a pending hide so each new line stays up for the full three seconds.
        StopAllCoroutines();

        StartCoroutine(CloseCloud(3f));
        cloudText.text = text;
    }

    IEnumerator CloseCloud(float time)
    {
        yield return new WaitForSeconds(time);
        cloudParent.SetActive(false);
    }
}
