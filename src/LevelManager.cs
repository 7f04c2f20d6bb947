/*
 * Runs a round. It waits for a press, then spawns balls on a shrinking interval and counts points.
 * On game over it shows the score screen, saves the best score, reports to Play Games and tries an
 * ad on every fifth finish. The GameState.Start and GameState.Finish flags gate input and spawning
 * across the scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public Transform[] SpawnPoints;
    public GameObject ball;
    public Text tScore;
    public Text tBigScore;
    public Text tMaxScore;

    public  int iScore = 0;
    public GameObject StartScene;
    public GameObject ScoreScene;

    public int iLastScore;

    public int PartNumber = 2;
    public void ScoreUp()
    {
        iScore++;
        tScore.text = iScore.ToString();
    }
    void Awake()
    {
        // Sets a 480 by 800 full-screen resolution and registers this instance in Awake, so
        // GameState.lmanager is already set when other scripts' Start methods run.
        Screen.SetResolution(480, 800, true);
        GameState.lmanager = this;
    }

    // Use this for initialization
    void Start()
    {
     StartScene.SetActive(true);
    }


    public float fSpawnSecond = 1;

    // Update is called once per frame
    void Update()
    {
        // Pressing the button starts a round only while GameState.Start is false, which is at
        // launch and after PlayAgain.
        if (Input.GetMouseButton(0) && !GameState.Start)
        {
            
            StartGame();
        }
    }

    public void StartGame()
    {

        GameState.Start = true;
        GameState.bStartAgain = false;
        StartScene.SetActive(false);
        tScore.gameObject.SetActive(true);

        // Every start resets the spawn interval to one second, including a resume from AdsBack,
        // while iScore is kept.
        fSpawnSecond = 1;
        tScore.text = iScore.ToString();
       
        StartCoroutine(SpawnBalls());

    }

    public void PlayAgain()
    {
        GameState.Finish = false;
        GameState.Start = false;
        iScore = 0;
        ScoreScene.SetActive(false);
        StartScene.SetActive(true);
    }

    public void FinishGame()
    {
        tMaxScore.text = GameState.iMaxScore.ToString();
        ScoreScene.SetActive(true);

        // Ends this round's SpawnBalls, which AdsBack or PlayAgain could otherwise revive beside a new one.
        StopAllCoroutines();
      StartCoroutine(WaitToStartAgain());

        tBigScore.text = iScore.ToString();
        GameState.Finish = true;

        tScore.gameObject.SetActive(false);

        GameState.prebs.SetMaxScore();
        // The score is saved so that AdsBack can restore it if an ad resumes the round.
        iLastScore = iScore;

        GameState.iReklamCounter++;

        // The counter is cleared each time it reaches 5, so an ad is tried on finishes 5, 10, 15
        // and so on.
        if(GameState.iReklamCounter==5)
        {
            GameState.iReklamCounter = 0;
            AdvManage.showInterstitialAd();
            GameState.AdManager.RequestNewInterstitial();
        }

        GameState.GpgsService.SendScore(iScore);
        GameState.GpgsService.UnlockAchievement(iScore);
    }

    IEnumerator WaitToStartAgain()
    {
   yield return new WaitForSeconds(0.5f);
        GameState.bStartAgain = true;
         

    }

    IEnumerator SpawnBalls()
    {
        int iRandom = 0;
        GameObject temp = null;
        while (!GameState.Finish)
        {
            yield return new WaitForSeconds(fSpawnSecond);
            if (!GameState.Finish)
            {
                iRandom = Random.Range(0, SpawnPoints.Length);
                temp = Instantiate(ball, SpawnPoints[iRandom].position, new Quaternion(0, 0, 0, 0));
                // Spawn point 0 sends the ball up and point 1 sends it down; any other point
                // leaves iDirection at -1, so that ball stays still.
                if (iRandom == 0)
                {
                    temp.GetComponent<Ball>().iDirection = 1;
                }
                else if (iRandom == 1)
                {
                    temp.GetComponent<Ball>().iDirection = 2;
                }

                // Random.Range with integer arguments excludes the upper bound, so with PartNumber
                // 2 the type is 1 or 2.
                iRandom = Random.Range(1, PartNumber+1);
                temp.GetComponent<Ball>().iType = iRandom;

                // Starting from 1 second, the interval shrinks by 0.05 after each ball until it
                // falls below 0.5, and after that it no longer changes.
                if (fSpawnSecond >= 0.5f)
                {

                    fSpawnSecond -=0.05f;
                }
            }
        }
    }


    public void AdsBack()
    {

        GameState.Finish = false;
        GameState.Start = true;
        ScoreScene.SetActive(false);
        // Restores the score saved at the end of the last round, so the resumed round continues
        // counting from it.
        iScore = iLastScore;
        StartGame();
    }
}
