/*
 * Sends the player to the scene named in level on click, on Escape or Return when enabled, or when
 * the first touch's ray hits this collider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_goto_cene : MonoBehaviour {
	public string level;
	public bool triggerOnEscape;
	public bool triggerOnEnter;
	
	void OnMouseDown()
	{
		gotoScene();
	}
	
	void Update()
	{
		if (triggerOnEscape && Util.KeyPressed (KeyCode.Escape))
		{
			gotoScene();
		}
		if (triggerOnEnter && Util.KeyPressed (KeyCode.Return))
		{
			gotoScene();
		}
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
				gotoScene();
			}
	}
		}
	

	private void gotoScene()
	{
		go(level);
	}

	/// <summary>
	/// Other menus call this too; it stores the target in menu_carregando.level before loading the
	/// menu_carregando scene.
	/// </summary>
	public static void go(string level)
	{
		menu_carregando.level = level;
		SceneManager.LoadScene("menu_carregando");
	}
}
