/*
 * Loads level once Time.time passes a deadline set in Start, or on a left click if acceptClick is
 * set; showWaiting goes through menu_carregando.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_goto_cene_after_timeout : MonoBehaviour {
	public string level;
	public bool showWaiting;
	public bool acceptClick;
	public float timeOutSecconds;
	
	private float nextDoit;
	
	void Start()
	{
		// Example: starting at 2 s with a 3 s timeout loads after 5 s.
		nextDoit = Time.time + timeOutSecconds;
	}
	
	private void doit()
	{
		if (showWaiting)
		{
			menu_carregando.level = level;
			SceneManager.LoadScene("menu_carregando");
		}
		else
			SceneManager.LoadScene(level);
	}
	
	void OnMouseDown()
	{
		if (acceptClick && Input.GetMouseButtonDown(0))
			doit();
	}
	
	void FixedUpdate()
	{
		if (Time.time > nextDoit)
			doit();
	}
}
