using System;
using UnityEngine;

namespace Example
{
    /// <summary>Every scene the game loads, and the assets it loads from Resources.</summary>
    public static class Scenes
    {
        public static void Register()
        {
            // A blank placeholder clip for each sound name, and the prefab that plays them.
            foreach (Type type in new Type[] { typeof(GameSound.EFFECT_SOUND_TYPE), typeof(GameSound.BG_SOUND_TYPE) })
            {
                foreach (string name in Enum.GetNames(type))
                    if (name != "MAX")
                        Engine.AddAsset("Sound/" + name, () => AudioClip.Create(name, 44100, 1, 44100, false));
            }
            Engine.AddAsset("Sound/AudioClipSemple", () =>
            {
                GameObject go = new GameObject("AudioClipSemple");
                go.AddComponent<AudioSource>();
                return go;
            });
            SelectScene.RegisterAssets();

            Engine.RegisterScene("Intro", IntroScene.Build);
            Engine.RegisterScene("Select", SelectScene.Build);
            Engine.RegisterScene("Main", MainScene.Build);
            foreach (string stage in new string[] { "Stage00", "Stage01", "Stage02", "Stage03" })
                Engine.RegisterScene(stage, StageScene.Build);
            Engine.RegisterScene("Test", TestScene.Build);
        }
    }
}
