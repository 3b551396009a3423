/*
 * Tracks rally statistics and point thresholds for game steps. PlayStart clears the perfect-swing
 * count and the summed score gap, and OnPerfactWinSwing and OneMatch add to them.
 * initPointOpenStep fills stepOverPoints with cumulative thresholds: 0 for step 0, then each step
 * adds its CaculatePoint value to the previous one.
 */
using UnityEngine;
using _KW_;


public class GamePointSys : Singleton<GamePointSys>
{
    private int perfactSwingCount;
    private int totalScoreGap;


    readonly int matchPoint = 100;
    readonly int swingPoint = 50;
    readonly int scoregapPoint = 10;
    private readonly int[] StepOpenPoint = new int[GameStepSystem.TotalGameStepNum];
    private readonly float OpenPointPercentage = 0.7f;

    public int[] stepOverPoints = new int[GameStepSystem.TotalGameStepNum];


    public static GamePointSys Instance
    {
        set { mInstance = value; }
        get { return (GamePointSys)mInstance; }
    }

    public void initPointOpenStep()
    {
        stepOverPoints[0] = 0;
        for (int i = 1; i < GameStepSystem.TotalGameStepNum; i++)
        {
            stepOverPoints[i] = stepOverPoints[i - 1];

            int plusSwingOverPoint = Mng_Data.instance.m_nWinScore * 3;
            int plusScoreOverPoint = Mng_Data.instance.m_nWinScore * 3;
            // With m_nWinScore 11 both counts are 33, so step 1 adds (300 + 1650 + 330) × 2 × 0.7,
            // about 3192.
            stepOverPoints[i] += CaculatePoint(OpenPointPercentage, i, 3, plusSwingOverPoint, plusScoreOverPoint);
        }
    }

    public int CaculatePoint(float late, int steplevel, int matchgap, int plusSwingCount, int plusScoreCout)
    {
        // Weights of 100, 50 and 10, multiplied by steplevel + 1, are scaled by late and truncated
        // toward zero.
        int total = (matchgap * matchPoint
         + plusSwingCount * swingPoint
         + plusScoreCout * scoregapPoint) * (steplevel +1);

         return (int)((float)total * late);
    }

    public void PlayStart()
    {
        perfactSwingCount = 0;
        totalScoreGap = 0;
    }

    public void OnPerfactWinSwing()
    {
        perfactSwingCount++;
    }

    public void OneMatch(int scoregap)
    {
        totalScoreGap += scoregap;
    }

    public void PlayEnd(int matchscroegap)
    {
    }
}
