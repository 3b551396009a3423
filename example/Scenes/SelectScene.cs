using UnityEngine;
using _KW_;
using TELRINIA;

namespace Example
{
    /// <summary>
    /// The stage list: GameStepScrollList builds ten "Ui/GameStep" buttons in its Awake, and
    /// TournamentSelectScene plays the waiting-room music.
    /// </summary>
    public static class SelectScene
    {
        /// <summary>A stage button: GameStep tints its child sprites and moves on through MoveScene.</summary>
        public static void RegisterAssets()
        {
            Engine.AddAsset("Ui/GameStep", () =>
            {
                GameObject go = new GameObject("GameStep");
                go.AddComponent<UIButton>();
                go.AddComponent<UIDragCamera>();
                go.AddComponent<GameStep>();
                go.AddComponent<MoveScene>().sceneName = "Main";
                Kit.Sprite("StepFrame", go.transform);
                Kit.Sprite("StepIcon", go.transform);
                return go;
            });
        }

        public static void Build()
        {
            // Started here directly, the scene gets the managers the Intro scene leaves behind:
            // Mng_Data reads the sound option, Mng_UI loads the sounds.
            _ = BaseSingleton<Mng_Data>.instance;
            _ = BaseSingleton<Mng_UI>.instance;

            UIDraggableCamera dragCamera = Kit.Obj("DragCamera").AddComponent<UIDraggableCamera>();
            GameStepScrollList list = Kit.Panel("GameStepList").gameObject.AddComponent<GameStepScrollList>();
            list.dragCamera = dragCamera;
            Kit.Obj("TournamentSelectScene").AddComponent<TournamentSelectScene>();
        }
    }
}
