/*
 * Loads a fixed set of sound clips from Resources once in Start and stores them on one static
 * instance, then loads the MainMenu scene. Game code plays sounds through the static methods, each
 * calling AudioSource.PlayClipAtPoint at this object's position with a per-sound volume. The
 * methods read the static instance, so they only work after Start has run.
 */
using UnityEngine;

public class AudioFactory : MonoBehaviour {

	// Make this class a singleton
	private static AudioFactory instance;

	/// <summary>
	/// Its transform position is where every clip is played.
	/// </summary>
	private GameObject myAudio;

	private AudioClip menuClick;
	private AudioClip goldStar1;
	private AudioClip goldStar2;
	private AudioClip goldStar3;
	private AudioClip greyStar1;
	private AudioClip greyStar2;
	private AudioClip greyStar3;
	private AudioClip redMove;
	private AudioClip greenMove;
	private AudioClip blueMove;
	private AudioClip failMove;
	private AudioClip successMove;
	private AudioClip pressurePlate;
	private AudioClip victory;

	// Use this for initialization
	void Start () {

		// Each Start overwrites the static, so if a second AudioFactory starts, the static methods
		// use that one's clips and position.
		instance = this;
		instance.myAudio = gameObject;

		// The "as" cast yields null if nothing exists at the path or the asset is not an
		// AudioClip.
		instance.menuClick = Resources.Load("Sounds/Menu Click") as AudioClip;
		instance.goldStar1 = Resources.Load("Sounds/Gold Star 1") as AudioClip;
		instance.goldStar2 = Resources.Load("Sounds/Gold Star 2") as AudioClip;
		instance.goldStar3 = Resources.Load("Sounds/Gold Star 3") as AudioClip;
		instance.greyStar1 = Resources.Load("Sounds/Silver Star 1") as AudioClip;
		instance.greyStar2 = Resources.Load("Sounds/Silver Star 2") as AudioClip;
		instance.greyStar3 = Resources.Load("Sounds/Silver Star 3") as AudioClip;
		instance.redMove = Resources.Load("Sounds/Flame Move Loop") as AudioClip;
		instance.greenMove = Resources.Load("Sounds/Wind Move Loop") as AudioClip;
		instance.blueMove = Resources.Load("Sounds/Hover Loop") as AudioClip;
		instance.failMove = Resources.Load("Sounds/Failed Move") as AudioClip;
		instance.successMove = Resources.Load("Sounds/Succesful Move") as AudioClip;
		instance.pressurePlate = Resources.Load("Sounds/Plate Step") as AudioClip;
		instance.victory = Resources.Load("Sounds/Victory Sound") as AudioClip;

		// Load the first game scene after, want to play start menu audio in a bit.
		Application.LoadLevel("MainMenu");
	}

	public static void playMenuButtonClick() {
		AudioSource.PlayClipAtPoint (instance.menuClick, instance.myAudio.transform.position);
	}

	/// <summary>
	/// Pitch 1, 2 or 3 picks one of three clips at half volume; any other value plays nothing.
	/// </summary>
	public static void playGoldStar(int pitch) {
		if(pitch == 1) {
			AudioSource.PlayClipAtPoint (instance.goldStar1, instance.myAudio.transform.position, 0.5f);
		}
		if(pitch == 2) {
			AudioSource.PlayClipAtPoint (instance.goldStar2, instance.myAudio.transform.position, 0.5f);
		}
		if(pitch == 3) {
			AudioSource.PlayClipAtPoint (instance.goldStar3, instance.myAudio.transform.position, 0.5f);
		}
	}

	/// <summary>
	/// Same selection as playGoldStar, using the silver clips.
	/// </summary>
	public static void playGreyStar(int pitch) {
		if(pitch == 1) {
			AudioSource.PlayClipAtPoint (instance.greyStar1, instance.myAudio.transform.position, 0.5f);
		}
		if(pitch == 2) {
			AudioSource.PlayClipAtPoint (instance.greyStar2, instance.myAudio.transform.position, 0.5f);
		}
		if(pitch == 3) {
			AudioSource.PlayClipAtPoint (instance.greyStar3, instance.myAudio.transform.position, 0.5f);
		}
	}

	/// <summary>
	/// Character 1, 2 and 3 map to the flame, wind and hover loops at volume 0.05, far quieter than
	/// the other sounds; other values play nothing.
	/// </summary>
	public static void playCharacterMove(int character) {
		if(character == 1) {
			AudioSource.PlayClipAtPoint (instance.redMove, instance.myAudio.transform.position, 0.05f);
		}
		if(character == 2) {
			AudioSource.PlayClipAtPoint (instance.greenMove, instance.myAudio.transform.position, 0.05f);
		}
		if(character == 3) {
			AudioSource.PlayClipAtPoint (instance.blueMove, instance.myAudio.transform.position, 0.05f);
		}
	}

	public static void playFailedMove() {
		// Without a volume argument PlayClipAtPoint uses full volume 1, twice that of the other
		// effects.
		AudioSource.PlayClipAtPoint (instance.failMove, instance.myAudio.transform.position);
	}

	public static void playSuccessMove() {
		AudioSource.PlayClipAtPoint (instance.successMove, instance.myAudio.transform.position, 0.5f);
	}

	public static void playPressurePlate() {
		AudioSource.PlayClipAtPoint (instance.pressurePlate, instance.myAudio.transform.position, 0.5f);
	}

	public static void playVictory() {
		AudioSource.PlayClipAtPoint (instance.victory, instance.myAudio.transform.position, 0.5f);
	}
}
