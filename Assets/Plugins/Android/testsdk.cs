/*
 * Shows four on-screen buttons and forwards each press to a matching Java method on the current
 * Android activity, which Start looks up once before OnGUI uses it.
 */
using System.Security.Cryptography;
using UnityEngine;


    public class testsdk : MonoBehaviour
    {
        private AndroidJavaClass jarc;
        private AndroidJavaObject jaro;

        void Start()
        {

            jarc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jaro = jarc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        void OnGUI()
        {
            // GUI.Button returns true only on the event that completes a click, so each press
            // makes one Java call.
            if (GUI.Button(new Rect(30, 30, 150, 100), "激活"))
            {
                jaro.Call("button1");
            }
            if (GUI.Button(new Rect(300, 30, 150, 100), "复活"))
            {
                jaro.Call("button2");
            }
            if (GUI.Button(new Rect(30, 300, 150, 100), "更多"))
            {
                jaro.Call("button3");
            }
            if (GUI.Button(new Rect(300, 300, 150, 100), "退出"))
            {
                jaro.Call("button4");
            }
        }
    }
