/*
 * Bridges to the Android activity through AndroidJavaObject. Awake gets the current UnityPlayer
 * activity. The other methods either call Java methods by name or receive string results back from
 * Java. Google results go by SendMessage to the GameObject given to InitGoogle, and purchase
 * replies are parsed. The object survives scene loads.
 */
using UnityEngine;
using System;
using TELRINIA;
using LitJson;
using _KW_;

namespace TELRINIA {
    public class WWW_ImageLoad
    {
        public NetUser m_User;
        public WWW m_WWW;
        public GameObject m_goCallBack;
    }

}

public class Mng_Android : BaseSingleton<Mng_Android>
{
    // java Context 가져 오기
    public AndroidJavaObject activity;
    public GameObject goCallback;

    public void Awake()
    {
        DontDestroyOnLoad(this);

        // 안드로이드의 UnityPlayer 클래스를 jc에 할당
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // jc를 통해 관련 Context를 current에 할당
        activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    //! 구글 플레이어 초기화
    public void InitGoogle(GameObject go)
    {
        goCallback = go;
        // Call<int> expects the Java method to return an int, and the returned value is discarded.
        activity.Call<int>("InitGoogle");
    }

    // 구글 로그인 확인
    public void OnGoogleReady(string szResult)
    {
        UnityLog(szResult);

        // goCallback must have been set by InitGoogle. DontRequireReceiver lets the message pass
        // silently when nothing on that object has OnGoogleReady.
        goCallback.SendMessage("OnGoogleReady", szResult, SendMessageOptions.DontRequireReceiver);
    }


    public void OpenWebSite(string UrlAddress)
    {
        activity.Call("OpenWepSite", UrlAddress);
    }


    public void Buy(string ItemID, string Payload)
    {
        activity.Call("BuyItem", ItemID, Payload);
    }

    public void PurchaseIabHelperInfo(string szResult)
    {
        // Convert.ToInt32 throws FormatException when szResult is not an integer. Every code other
        // than -1005 is logged as a failure.
        int valueInt = System.Convert.ToInt32(szResult);

        switch (valueInt)
        {
            case -1005:     // User canceled
                Debug.LogWarning(string.Format("ManageAndroid::PurchaseIabHelperInfo()> InAppBuyItem Cancel"));

                break;
            default:        // Unknown purchase response
                Debug.LogWarning(string.Format("ManageAndroid::PurchaseIabHelperInfo()> InAppBuyItem Failed"));

                break;
        }
    }

    public void PurchaseResultInfo(string szResult)
    {

        // Result must be a numeric string; the other four fields are read as text.
        JsonData jsonvale = JsonMapper.ToObject(szResult);

        int iTemp = System.Convert.ToInt32(jsonvale["Result"].ToString());
        string iOrderId = jsonvale["OrderId"].ToString();
        string iSku = jsonvale["Sku"].ToString();
        string iPurchaseData = jsonvale["purchaseData"].ToString();
        string iSignature = jsonvale["signature"].ToString();

    }

    public void OnNativeResume()
    {
    }

    public void OnNativePause()            
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UnityLog(string szMsg)
    {
        activity.Call("LogByUnity", szMsg);
    }
}
