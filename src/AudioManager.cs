/*
 * Keeps its GameObject alive across scene loads once Start runs.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad(gameObject);
	}
}
