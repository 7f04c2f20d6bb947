/*
 * Moves a spawned ball on each physics step and tints it by type: type 1 takes colors[0] and type
 * 2 takes colors[1].
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	public Color[] colors;
	public int iType = -1;

	public int iDirection = -1;
	public float fSpeed = 0.05f;

	void FixedUpdate () {
	
		if (iType == 1) {
			GetComponent<SpriteRenderer>().color = colors[0];
		}
		else if(iType == 2){
			
			GetComponent<SpriteRenderer>().color = colors[1];
		}

		// Directions 1 to 4 move the ball up, down, right or left by fSpeed along its local axes;
		// the default of -1 leaves it still.
		if (iDirection == 1) {
			transform.Translate (new Vector3 (0f, fSpeed, 0f));
		} 
		else if (iDirection == 2){
			transform.Translate (new Vector3 (0f, -fSpeed, 0f));
		}
		else if (iDirection == 3){
			transform.Translate (new Vector3 (fSpeed, 0f, 0f));
		}
		else if (iDirection == 4){
			transform.Translate (new Vector3 (-fSpeed, 0f, 0f));
		}
	}
}
