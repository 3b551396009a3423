using UnityEngine;
using _KW_;
using TELRINIA;

namespace Example
{
    /// <summary>
    /// The start scene: Scene_IntroManager signs in, logs in and moves on to Select; its nickname
    /// panel for a new user and its error panel are hidden until it shows them.
    /// </summary>
    public static class IntroScene
    {
        public static void Build()
        {
            // The data manager is there first, so the saved sound option holds from the start.
            _ = BaseSingleton<Mng_Data>.instance;
            Scene_IntroManager intro = Kit.Obj("IntroManager").AddComponent<Scene_IntroManager>();

            Transform register = Kit.Panel("RegisterPanel").transform;
            Kit.Label("RegisterTitle", register, "Choose a nickname");
            intro.m_inNickname = Kit.Obj("Nickname", register).AddComponent<UIInput>();
            Kit.Button("RegisterButton", register, intro.OnClick_Register);
            intro.m_goPanelRegister = register.gameObject;
            register.gameObject.SetActive(false);

            Transform error = Kit.Panel("ErrorPanel").transform;
            intro.m_laError = Kit.Label("ErrorText", error);
            Kit.Button("ErrorOkButton", error, intro.OnClick_ErrorOK);
            intro.m_goPanelError = error.gameObject;
            error.gameObject.SetActive(false);
        }
    }
}
