using _KW_;
using TELRINIA;

namespace Example
{
    /// <summary>Where a stage button and Mng_UI.MoveScene_Main lead: a button on to the stage of the user's league.</summary>
    public static class MainScene
    {
        public static void Build()
        {
            UIPanel menu = Kit.Panel("MainMenu");
            Kit.Button("PlayButton", menu.transform, BaseSingleton<Mng_UI>.instance.MoveScene_Game);
        }
    }
}
