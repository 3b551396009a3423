/*
 * Keeps the current game step in memory and the highest unlocked step in PlayerPrefs under
 * "playStep". Load reads the stored value back, or writes the current value on a first run;
 * PlayEnd writes it again.
 */
using UnityEngine;

public class GameStepSystem : Singleton<GameStepSystem> {
    public const int TotalGameStepNum = 10;

    int currentGameStep;
    public int possibleMaxGameStep;

    readonly string playstepStr = "playStep";
    

    public static GameStepSystem Instance
    {
        get { return (GameStepSystem)mInstance; }
        set { mInstance = value; }
    }

    public int GetCurrentGameStep()
    {
        return currentGameStep;
    }

    public void SetCurrentGameStep(int step)
    {
        currentGameStep = step;
    }

    public void GameEndStepUpate(int step)
    {
        // Once the maximum reaches TotalGameStepNum (10) it no longer changes; below that, the
        // given step replaces it even if it is lower.
        if (possibleMaxGameStep < TotalGameStepNum)
        {
            possibleMaxGameStep = step;
        }        
    }


    public void Load()
    {
        if (PlayerPrefs.HasKey(playstepStr) == false)
            Save();
        else
            possibleMaxGameStep = PlayerPrefs.GetInt(playstepStr);
    }

    void Save()
    {
        // PlayerPrefs
        PlayerPrefs.SetInt(playstepStr, possibleMaxGameStep);
    }

    public void PlayEnd()
    {
        Save();
    }
	
}
