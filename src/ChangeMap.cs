/*
 * Clicking this object cycles a static mode through 0, 1, 2 and back to 0, and applies it to
 * cameraMapa. Modes 0 and 1 enable that camera and set its follow distance to 0 or 1; mode 2
 * disables it.
 */
using UnityEngine;

public class ChangeMap : MonoBehaviour {
    public Camera cameraMapa;
    /// <summary>
    /// Static, so every instance shares the mode and Start reapplies it whenever the object loads
    /// again.
    /// </summary>
    public static int ordinal = 0;
    // Use this for initialization
    void Start () {
	    goChangeMap();
	}
	
	void OnMouseDown(){
        ordinal++;
        if (ordinal > 2)
            ordinal = 0;
        Debug.Log("camera ordinal " + ordinal);
	    goChangeMap();
	}

    void goChangeMap()
    {
        switch (ordinal)
        {
            case 0:
                cameraMapa.enabled = true;
                cameraMapa.GetComponent<CameraSmoothFollow>().distance = 0;
                break;        
            case 1:
                cameraMapa.enabled = true;
                cameraMapa.GetComponent<CameraSmoothFollow>().distance = 1;
                break;        
            case 2:
                cameraMapa.enabled = false;
                break;
        }
    }
}
