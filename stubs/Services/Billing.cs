// Stands in for the billing service's Java class that PayManager names. It answers every payment
// as unpaid ("0"), on a later frame, through SendMessage to the object and method it was given, as
// the Java side would; its pay policy answer is 0.
using System;
using UnityEngine;

namespace Services
{
    [JavaClass("com.csharp.message.MUtils")]
    public class MUtils
    {
        static readonly MUtils instance = new MUtils();

        /// <summary>The answer a payment gets; only test code sets it otherwise.</summary>
        public static string PayResult = "0";

        public static MUtils getInstance()
        {
            return instance;
        }

        public void SetPayPolicy()
        {
            NextFrame(() => Answer("PayManager", "PayPolicyFromAndroid", "0"));
        }

        public void pay(string objectName, string methodName, string payId)
        {
            string result = PayResult;
            NextFrame(() => Answer(objectName, methodName, result));
        }

        static void Answer(string objectName, string methodName, string value)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null)
                target.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        static void NextFrame(Action action)
        {
            Action run = null;
            run = () =>
            {
                Engine.EarlyStep -= run;
                action();
            };
            Engine.EarlyStep += run;
        }
    }
}
