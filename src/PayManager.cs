/*
 * Sends purchases to an Android Java class through AndroidJavaClass, where a static getInstance
 * call returns the object that receives SetPayPolicy on enable and pay for each purchase. Pay
 * stores the pay id and callback, sends a start analytics event and asks Java to pay. The result
 * later arrives in CallBack, which invokes and clears the stored callback, saves player data and,
 * when the result is "1", sends a success event. Only one purchase is tracked at a time, because a
 * new Pay replaces the stored id and callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayManager : MonoBehaviour
{
    /// <summary>
    /// Receives the pending pay id and the raw result string from the Java side.
    /// </summary>
    public delegate void PayCallBack(int payId, string result);
    public static PayManager Instance;
    public int m_PayId;
    public bool m_inPay = false;

    public static string m_packageName = "com.csharp.message.MUtils";
    public static string m_getObjFunname = "getInstance";


    public void Awake()
    {
        Instance = this;
        // Keeps the instance and any pending callback across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    private void OnEnable()
    {
        // OnEnable runs every time the component is enabled, so the pay policy request goes out
        // again on each enable.
        AndroidInit();
    }

    private void AndroidInit()
    {
        AndroidJavaClass jc = new AndroidJavaClass(m_packageName);
        AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>(m_getObjFunname);
        jo.Call("SetPayPolicy");
    }

    public void PayPolicyFromAndroid(string policy)
    {
        Debug.Log("PayPolicyFromAndroid : " + policy);
        // int.Parse throws FormatException if policy is not an integer string.
        int p = int.Parse(policy);
        NewPlayerData.Instance.SetPayPolicy(p);
    }

    private event PayCallBack payCallBack;
    public void Pay(int PayId, PayCallBack paycallback)
    {
        Debug.Log("PayId : " + PayId);
        m_PayId = PayId;
        payCallBack = paycallback;
        string strId = "" + m_PayId;
        // Start events: ids 1 to 6 map to 26 to 36, ids 7 to 11 map to 16 to 24, and ids 12 to 23
        // map to 38 to 60, each in steps of 2; ids outside 1 to 23 send none.
        switch (m_PayId) {
            case 1:
            AdHelper.Instance.SendUmengEvent(26); break;
            case 2:
            AdHelper.Instance.SendUmengEvent(28); break;
            case 3:
            AdHelper.Instance.SendUmengEvent(30); break;
            case 4:
            AdHelper.Instance.SendUmengEvent(32); break;
            case 5:
            AdHelper.Instance.SendUmengEvent(34); break;
            case 6:
            AdHelper.Instance.SendUmengEvent(36); break;
            case 7:
            AdHelper.Instance.SendUmengEvent(16); break;
            case 8:
            AdHelper.Instance.SendUmengEvent(18); break;
            case 9:
            AdHelper.Instance.SendUmengEvent(20); break;
            case 10:
            AdHelper.Instance.SendUmengEvent(22); break;
            case 11:
            AdHelper.Instance.SendUmengEvent(24); break;
            case 12:
            AdHelper.Instance.SendUmengEvent(38); break;
            case 13:
            AdHelper.Instance.SendUmengEvent(40); break;
            case 14:
            AdHelper.Instance.SendUmengEvent(42); break;
            case 15:
            AdHelper.Instance.SendUmengEvent(44); break;
            case 16:
            AdHelper.Instance.SendUmengEvent(46); break;
            case 17:
            AdHelper.Instance.SendUmengEvent(48); break;
            case 18:
            AdHelper.Instance.SendUmengEvent(50); break;
            case 19:
            AdHelper.Instance.SendUmengEvent(52); break;
            case 20:
            AdHelper.Instance.SendUmengEvent(54); break;
            case 21:
            AdHelper.Instance.SendUmengEvent(56); break;
            case 22:
            AdHelper.Instance.SendUmengEvent(58); break;
            case 23:
            AdHelper.Instance.SendUmengEvent(60); break;
        }

        AndroidJavaClass jc = new AndroidJavaClass(m_packageName);
        AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>(m_getObjFunname);
        // If the Java side replies through Unity's name-based messaging, this GameObject must be
        // named PayManager; such messages also reach private methods like CallBack.
        jo.Call("pay", "PayManager", "CallBack", strId);
    }
    //ios回调
    public void IosResumePay(int payId) {
        // Only sets the id, so the next CallBack reports and logs this id.
        m_PayId = payId;
    }


    private void CallBack(string result)
    {
        m_inPay = false;
        if (this.payCallBack != null)
        {
            // Invoked before saving and then cleared, so a purchase's callback runs at most once.
            this.payCallBack(m_PayId , result);
            this.payCallBack = null;
        }
        //保存购买的记录
        NewPlayerData.Instance.SaveData();
        if ("1".Equals(result)) {
            switch (m_PayId) {
                // Each success event is the start event plus one: pay id 7 sends 16 in Pay and 17
                // here; any result other than "1" sends nothing.
                case 1:
                AdHelper.Instance.SendUmengEvent(27); break;
                case 2:
                AdHelper.Instance.SendUmengEvent(29); break;
                case 3:
                AdHelper.Instance.SendUmengEvent(31); break;
                case 4:
                AdHelper.Instance.SendUmengEvent(33); break;
                case 5:
                AdHelper.Instance.SendUmengEvent(35); break;
                case 6:
                AdHelper.Instance.SendUmengEvent(37); break;
                case 7:
                AdHelper.Instance.SendUmengEvent(17); break;
                case 8:
                AdHelper.Instance.SendUmengEvent(19); break;
                case 9:
                AdHelper.Instance.SendUmengEvent(21); break;
                case 10:
                AdHelper.Instance.SendUmengEvent(23); break;
                case 11:
                AdHelper.Instance.SendUmengEvent(25); break;
                case 12:
                AdHelper.Instance.SendUmengEvent(39); break;
                case 13:
                AdHelper.Instance.SendUmengEvent(41); break;
                case 14:
                AdHelper.Instance.SendUmengEvent(43); break;
                case 15:
                AdHelper.Instance.SendUmengEvent(45); break;
                case 16:
                AdHelper.Instance.SendUmengEvent(47); break;
                case 17:
                AdHelper.Instance.SendUmengEvent(49); break;
                case 18:
                AdHelper.Instance.SendUmengEvent(51); break;
                case 19:
                AdHelper.Instance.SendUmengEvent(53); break;
                case 20:
                AdHelper.Instance.SendUmengEvent(55); break;
                case 21:
                AdHelper.Instance.SendUmengEvent(57); break;
                case 22:
                AdHelper.Instance.SendUmengEvent(59); break;
                case 23:
                AdHelper.Instance.SendUmengEvent(61); break;
            }
        }


    }
}
