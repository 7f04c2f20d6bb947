/*
 * Handles the end-of-round UI buttons, and quits the application when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buttons : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

    public void PlayAgain(Button b)
    {
      // bStartAgain turns true only half a second after a round ends, so presses made before then
      // do nothing.
      if(GameState.bStartAgain)
       {
        GameState.lmanager.PlayAgain();
        b.interactable = true;
       }
        
     
    }

    public void PlusOne(Button b)
    {
      if(GameState.bStartAgain)
       {
        // Showing the ad also resumes the round with its last score through AdsBack; the button
        // passed in is then disabled.
        AdvManage.showInterstitialAd();
        b.interactable = false;
        GameState.AdManager.RequestNewInterstitial();
       }
        
      
    }

    public void Ach()
    {
        GameState.GpgsService.ShowAchievements();
    }
    public void Leader()
    {
        GameState.GpgsService.ShowLeaderBoard();
    }
}
