/*
 * Moves this object forward or back and turns it about its local up axis while Util.KeyPressed
 * reports arrow or WASD keys.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
	public float moveSpeed = 10;
	public float turnSpeed = 50;
 
	void Start ()
	{
	}
 
	void Update ()
	{
		if (Util.KeyPressed (KeyCode.UpArrow) || Util.KeyPressed (KeyCode.W))
		{
			// Scaling by deltaTime makes moveSpeed units per second: at 10 and a 0.02 s frame the
			// step is 0.2 units.
			transform.Translate (Vector3.forward * moveSpeed * Time.deltaTime);
		}

		if (Util.KeyPressed (KeyCode.DownArrow) || Util.KeyPressed (KeyCode.S))
		{
			transform.Translate (-Vector3.forward * moveSpeed * Time.deltaTime);
		}

		if (Util.KeyPressed (KeyCode.LeftArrow) || Util.KeyPressed (KeyCode.A))
		{
			transform.Rotate (Vector3.up, -turnSpeed * Time.deltaTime);
		}

		if (Util.KeyPressed (KeyCode.RightArrow) || Util.KeyPressed (KeyCode.D))
		{
			transform.Rotate (Vector3.up, turnSpeed * Time.deltaTime);
		}	
	}
}
