/*
 * Exposes parameterless public handlers for a chest screen. They show or hide Button_image and
 * CloseImage, clear the Animator's Boxtrue flag, reset three objects to unit scale and re-enable
 * touch on BottomButton. The methods share no state beyond the assigned references, so they can be
 * called in any order.
 */
using UnityEngine;

public class baoxiangEffect : MonoBehaviour
{
    /// <summary>
    /// 解封面板
    /// </summary>
    public GameObject Button_image;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject CloseImage;

    public GameObject m_daizi0;
    public GameObject m_daizi1;
    public GameObject m_daizi2;
    public GetObjectsShow BottomButton;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hides both panels at once, undoing Button_Play and Button_ClosePlay together.
    /// </summary>
    public void Button_Button()
    {
        Button_image.SetActive(false);
        CloseImage.SetActive(false);
    }

    public void Button_Play()
    {
        Button_image.SetActive(true);
    }

    public void Button_ClosePlay()
    {
        CloseImage.SetActive(true);
    }

    public void PlayEnd33()
    {
        // The Animator is looked up on every call rather than cached.
        gameObject.GetComponent<Animator>().SetBool("Boxtrue",false);
        Debug.Log("playEnd 33");
    }

    public void ResetScale()
    {
        m_daizi0.transform.localScale = new Vector3(1f,1f,1f);
        m_daizi1.transform.localScale = new Vector3(1f,1f,1f);
        m_daizi2.transform.localScale = new Vector3(1f,1f,1f);
    }

    public void EnableTouch()
    {
        Debug.Log("EnableTouch");
        BottomButton.SetTouchEnable();
    }
}
