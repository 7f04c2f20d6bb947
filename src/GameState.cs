/*
 * Holds static state shared by all scripts: references that each manager sets on itself at
 * startup, the round flags and the best score.
 */
using UnityEngine;

public static class GameState
{
    public static  LevelManager lmanager=null;
    public static Prebs prebs;

    public static bool Finish=false;


    public static  bool Start =false;
    public static  int iMaxScore=0;
    public static int iReklamCounter = 0;
    public static bool bStartAgain = false;

    public static AdvManage AdManager;

    public static GPGS GpgsService;

    public static void FinishGame()
    {  
        // The best score is raised first, because lmanager.FinishGame displays it and saves it.
        if (lmanager.iScore > iMaxScore)
        {
            iMaxScore = lmanager.iScore;
        }

        lmanager.FinishGame();
    }
}
