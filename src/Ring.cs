/*
 * Turns the ring clockwise on each press during a round.
 */
using UnityEngine;
using System.Collections;

public class Ring : MonoBehaviour {

    public int Step = 2;
    public float fAngle=5f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetMouseButtonDown(0) && GameState.Start && !GameState.Finish)
        {
            StartCoroutine(Rotate());
        }
	}

    IEnumerator Rotate()
    {
        // With Step 2 and fAngle 5, the loop runs 360/2/5 = 36 steps of 5 degrees each, making a
        // half turn, and waits 0.01 seconds between steps.
        for (int i = 0; i < 360/Step/fAngle; i ++)
        {
            transform.Rotate(new Vector3(0, 0, -fAngle));
            yield return new WaitForSeconds(0.05f/fAngle);
        }

    }
}
