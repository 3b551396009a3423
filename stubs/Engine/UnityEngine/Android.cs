// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the game's
// Android activity that Mng_Android reaches through it. Sign-in is answered with a JSON made from
// settings (environment variables, plain defaults), billing always answers unpaid, the web page
// and the log are printed. Google sign-in, billing and the device are not rebuilt.
using System;
using System.Collections.Generic;
using LitJson;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string m_className;

        public AndroidJavaObject(string className) { m_className = className; }

        public void Call(string methodName, params object[] args) { AndroidActivity.Call(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            AndroidActivity.Call(methodName, args);
            return default(T);
        }

        /// <summary>UnityPlayer.currentActivity is the activity stand-in.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("Activity");
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>The activity's methods; answers go back by name to the Mng_Android object, as UnitySendMessage does.</summary>
    static class AndroidActivity
    {
        const string Receiver = "Mng_Android";

        public static void Call(string method, object[] args)
        {
            switch (method)
            {
                case "InitGoogle":
                    Send("OnGoogleReady", SignInJson());
                    break;
                case "BuyItem":
                    Send("PurchaseIabHelperInfo", "-1000");
                    break;
                case "OpenWepSite":
                    Console.WriteLine("[Android] open web page " + args[0]);
                    break;
                case "LogByUnity":
                    Console.WriteLine("[Android] " + args[0]);
                    break;
                default:
                    Console.WriteLine("[Android] " + method + " is not handled here");
                    break;
            }
        }

        static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        static string SignInJson()
        {
            string mail = Setting("GAME_ACCOUNT_MAIL", "player@mail.example");
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["gcmid"] = Setting("GAME_GCMID", "gcm-" + mail);
            result["uuid"] = Setting("GAME_UUID", "uuid-" + mail);
            result["phonenumber"] = Setting("GAME_PHONE", "");
            result["nation"] = Setting("GAME_NATION", "KR");
            result["mailList"] = new string[] { mail };
            return JsonMapper.ToJson(result);
        }

        static void Send(string method, string message)
        {
            GameObject go = GameObject.Find(Receiver);
            if (go)
                go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>GameState.cs imports this namespace and uses none of it.</summary>
    public interface ILocalUser
    {
    }
}
