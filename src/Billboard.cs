using UnityEngine;

public class Billboard : MonoBehaviour {
	Camera m_Camera;
	
	void Start() {
		m_Camera = Camera.main;
	}
     
	/// <summary>
	/// Camera.main is looked up again while the cached camera is null, so a camera that appears
	/// after Start is picked up.
	/// </summary>
	void Update() {
        //make sure camera still exists
        if(m_Camera == null)
            m_Camera = Camera.main;

        //do the actual facing
        if(m_Camera != null)
            transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
	}
}
