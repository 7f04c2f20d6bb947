/*
 * Scores or ends a round when a ball hits this part: a matching iType adds a point, and any other
 * type clears every object tagged ball and finishes the game.
 */
using UnityEngine;

public class Part : MonoBehaviour {

    public int iType = -1;
	
	void OnCollisionEnter2D(Collision2D col)
	{

        int temp = col.gameObject.GetComponent<Ball>().iType;
        if(temp == iType)
        {
            if(!GameState.Finish)
            {
            GameState.lmanager.ScoreUp();
            }

        }
        else
        {
            if(temp!= iType)
            {
                if(!GameState.Finish)
                {
                GameObject[] balls = GameObject.FindGameObjectsWithTag("ball");
                foreach(GameObject g in balls)
                Destroy(g);
                GameState.FinishGame();
                }
            
            }
        }
        // The colliding ball is destroyed in both cases.
        Destroy(col.gameObject);

   }
}
