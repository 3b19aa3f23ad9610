using UnityEngine;

public class CamRotateMainMenu : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// 5 degrees per second around Y, independent of frame rate; one full turn takes 72
		// seconds.
		this.gameObject.transform.Rotate(0, 5 * Time.deltaTime, 0);
	}
}
