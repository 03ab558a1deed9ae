/*
 * Quits the application when this object is clicked, or when a ray from the main camera through
 * the first touch hits its collider.
 */
using UnityEngine;

public class menu_finalizar : MonoBehaviour {
	void OnMouseDown()
	{
		Application.Quit();
	}

	void FixedUpdate()
	{
		if (Input.touchCount>0){
			Camera camera = Camera.main;
		Ray ray ;
		RaycastHit hit;
		Touch e = Input.GetTouch(0);
		ray = camera.ScreenPointToRay(e.position);
		if (Physics.Raycast(ray, out hit))
			if (hit.collider.Equals(this.GetComponent<Collider>())) {
				Application.Quit();
			}
	}
		}
}
