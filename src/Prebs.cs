/*
 * Loads the best score from the PlayerPrefs key maxscore into GameState during Awake, and writes 0
 * when the key is missing.
 */
using UnityEngine;

public class Prebs : MonoBehaviour {

    void Awake()
    {
        GameState.prebs = this;
        CheckValues();

    }

        void CheckValues()
    {
        if(!PlayerPrefs.HasKey("maxscore"))
        {
            GameState.iMaxScore = 0;
            SetMaxScore();
        }
        else
        {
            GameState.iMaxScore = PlayerPrefs.GetInt("maxscore");
          
        }
    }

    public void SetMaxScore()
    {
        // Writes whatever GameState.iMaxScore currently holds.
        PlayerPrefs.SetInt("maxscore", GameState.iMaxScore);
    }
}
