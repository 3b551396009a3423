/*
 * Runs the intro scene's login flow. Start loads and plays the background sound, then asks the
 * Android manager to initialise Google with this object. OnGoogleReady stores the device values
 * into the shared data singleton and opens the server connection. OnConnectServer sends the login
 * request, and Recv_MENU_LOGIN routes the reply to the select scene, the nickname panel or the
 * error panel. The usResult field ties the login reply to OnClick_ErrorOK, which decides whether
 * to open the store page before quitting.
 */
using UnityEngine;
using System.IO;
using LitJson;
using _KW_;

public class Scene_IntroManager : MonoBehaviour
{
    public GameObject m_goPanelRegister;
    public GameObject m_goPanelError;
    public UILabel m_laError;
    public UIInput m_inNickname;

    /// <summary>
    /// Holds the last login result, so the error panel's OK button can tell a version mismatch from
    /// other failures.
    /// </summary>
    ushort usResult;

    void Start()
    {
        GameSound.Instance.LoadAudio();
        GameSound.Instance.PlayBgSound(GameSound.BG_SOUND_TYPE.MainBG);
        
        // This scene object is passed along; OnGoogleReady continues the flow once the result
        // arrives as a JSON string.
        BaseSingleton<Mng_Android>.instance.InitGoogle(gameObject);
    }

    void Update()
    {
    }

    public void OnGoogleReady(string szResult)
    {
        JsonData jsdRoot = JsonMapper.ToObject(szResult);

        BaseSingleton<Mng_Data>.instance.m_szGCMID = jsdRoot["gcmid"].ToString();
        BaseSingleton<Mng_Data>.instance.m_szUUID = jsdRoot["uuid"].ToString();
        BaseSingleton<Mng_Data>.instance.m_szPhoneNo = jsdRoot["phonenumber"].ToString();
        BaseSingleton<Mng_Data>.instance.m_szNation = jsdRoot["nation"].ToString();

        JsonData jsdSubList = jsdRoot["mailList"];

        if (jsdSubList != null)
        {
            // Only the first mailList entry is used because of the break. An empty list leaves
            // m_szUserID as it was.
            for (int i = 0; i < jsdSubList.Count; i++)
            {
                BaseSingleton<Mng_Data>.instance.m_UserHandle.m_szUserID = jsdSubList[i].ToString();
                break;
            }
        }
        BaseSingleton<Mng_Android>.instance.UnityLog(BaseSingleton<Mng_Data>.instance.m_UserHandle.m_szUserID);
        // The connection is opened only after the device values are stored, so the login sent from
        // OnConnectServer can use them.
        Mng_Network.instance.ConnectServer(gameObject);
    }

    public void OnConnectServer(int nRet)
    {
        if (nRet == KW_ERROR.ERROR_SUCCESS)
        {
            Mng_Network.instance.Send_MENU_LOGIN(gameObject);
        }
        else
        {
            m_laError.text = "서버 접속에 실패하였습니다.";
            m_goPanelError.SetActive(true);
        }
    }

    public void Recv_MENU_LOGIN(BinaryReader br)
    {
        // The result code comes first, and the user handle is read right after it for every
        // result, so the reads follow the packet layout.
        usResult = br.ReadUInt16();

        BaseSingleton<Mng_Data>.instance.m_UserHandle.ReadBin(br);

        switch (usResult)
        {
            case KW_ERROR.ERROR_SUCCESS:
                BaseSingleton<Mng_UI>.instance.MoveScene_Select();
                break;
            // The register codes and a missing id open the nickname panel rather than failing the login.
            case KW_ERROR.ERROR_REG_SAME_GAMEID:
            case KW_ERROR.ERROR_REG_GAMEID_LEN:
            case KW_ERROR.ERROR_REG_GAMEID_MANNER:
            case KW_ERROR.ERROR_LOGIN_ID_NONE:
                m_goPanelRegister.SetActive(true);
                break;
            case KW_ERROR.ERROR_LOGIN_VERSION:
                m_laError.text = string.Format("버전이 다릅니다.업그레이드 페이지로 이동합니다.)", usResult);
                m_goPanelError.SetActive(true);
                break;
            default:
                m_laError.text = string.Format("로그인에 실패하였습니다.({0})", usResult);
                m_goPanelError.SetActive(true);
                break;
        }
    }

    public void OnClick_Register()
    {
        // The nickname is stored before it is checked. If it is empty, the panel stays open and
        // nothing is sent.
        BaseSingleton<Mng_Data>.instance.m_UserHandle.m_szGameID = m_inNickname.value;

        if (!string.IsNullOrEmpty(BaseSingleton<Mng_Data>.instance.m_UserHandle.m_szGameID))
        {
            m_goPanelRegister.SetActive(false);
            Mng_Network.instance.Send_MENU_REGISTER(gameObject);
        }
    }

    public void OnClick_ErrorOK()
    {
        if (usResult == KW_ERROR.ERROR_LOGIN_VERSION)
        {
            BaseSingleton<Mng_Android>.instance.OpenWebSite(BaseSingleton<Mng_Data>.instance.m_szGoogleMarketURL);
        }

        // The app quits after every error, whether or not the store page was opened first.
        Application.Quit();
    }
}
