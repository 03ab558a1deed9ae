/*
 * Counts laps from two trigger volumes named "antes" and "depois". Entering "depois" while inside
 * "antes" adds a lap, and leaving "depois" while still inside "antes" takes one back. Laps 1 to 9
 * get a timestamp, and from lap 2 on the time since the previous lap is stored as text.
 */
using UnityEngine;
public class ContaVoltas : MonoBehaviour {
	public bool passouAntes= false;
	public bool passouDepois= false;
	public int voltas = 0;
	public System.DateTime inicioVolta;
	public System.DateTime [] tempos = new System.DateTime[9];
	public string [] temposStr = new string[9];
	void OnTriggerEnter(Collider col)
	{		
		if ( col.name == "antes" )
		{
			passouAntes = true;
		}
		if ( col.name == "depois" )
		{
			// passouDepois blocks a second count while the car stays inside "depois".
			if ( (passouAntes == true) && (passouDepois == false) )
			{
				voltas++;
				inicioVolta = System.DateTime.Now;
				if ( voltas >= 1 && voltas <= 9 )
				{
					tempos[voltas-1] = inicioVolta;
				}
				if ( voltas >= 2 && voltas <= 9 )
				{
					var t = (tempos[voltas-1] - tempos[voltas-2]);
					// Hours are dropped; a gap of 72.25 s gives "01:12:250".
					temposStr[voltas-1] = t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00") + ":" + t.Milliseconds.ToString("000");
				}
			}
			passouDepois = true;
		}
	}
	void OnTriggerExit(Collider col)
	{
		if ( col.name == "antes" )
		{
			passouAntes = false;
		}
		if ( col.name == "depois" )
		{
			if ( (passouAntes == true) && (passouDepois == true) )
			{
				voltas--;
				inicioVolta = System.DateTime.Now;
			}
			passouDepois = false;
		}
	}

	void OnCollisionEnter(Collision collision) {
	}

	void OnCollisionExit(Collision collision) {
	}    
}
