/*
 * Makes an object bob around its starting local position, moving each axis independently back and
 * forth between start plus and start minus an offset. Each axis has a direction flag; Update steps
 * the axis toward its current bound, and on reaching it flips the flag and picks a new random
 * offset and speed for that axis.
 */
using UnityEngine;

public class BotHover : MonoBehaviour {

	float startX;
	float startY;
	float startZ;

	/// <summary>
	/// Initial directions: x and z begin moving up, y begins moving down.
	/// </summary>
	bool doingX = true;
	bool doingY = false;
	bool doingZ = true;

	float xOffset;
	float yOffset;
	float zOffset;

	float xSpeed;
	float ySpeed;
	float zSpeed;

	// Use this for initialization
	void Start () {
		startX = gameObject.transform.localPosition.x;
		startY = gameObject.transform.localPosition.y;
		startZ = gameObject.transform.localPosition.z;

		NewRandomX();
		NewRandomY();
		NewRandomZ();
	}
	
	// Update is called once per frame
	void Update () {
		// Move x position by offset
		if(doingX) {
			// The bound counts as reached 0.1 short of start plus offset; with offsets at least
			// 0.1 this bound never falls below the start.
			if(gameObject.transform.localPosition.x < startX + xOffset - 0.1f) {
				// The Lerp target is always one offset ahead of the current position, so each
				// frame moves by offset times speed times deltaTime. With offset 0.4, speed 1 and
				// deltaTime 0.02, that is 0.008 per frame, a steady rate rather than an easing.
				gameObject.transform.localPosition = Vector3.Lerp(
					gameObject.transform.localPosition,
					new Vector3(
						gameObject.transform.localPosition.x + xOffset,
						gameObject.transform.localPosition.y,
						gameObject.transform.localPosition.z),
					xSpeed * Time.deltaTime);
			} else {
				doingX = false;
				// The new offset also changes the opposite bound used on the way back.
				NewRandomX();
			}
		} else {
			// Mirror of the positive case: the bound is start minus offset plus 0.1.
			if(gameObject.transform.localPosition.x > startX - xOffset + 0.1f) {
				gameObject.transform.localPosition = Vector3.Lerp(
					gameObject.transform.localPosition,
					new Vector3(
						gameObject.transform.localPosition.x - xOffset,
						gameObject.transform.localPosition.y,
						gameObject.transform.localPosition.z),
					xSpeed * Time.deltaTime);
			} else {
				doingX = true;
				NewRandomX();
			}
		}
		// Move y position by offset
		if(doingY) {
			// The y axis follows the same rules as x, with its own offset and speed.
			if(gameObject.transform.localPosition.y < startY + yOffset - 0.1f) {
				gameObject.transform.localPosition = Vector3.Lerp(
					gameObject.transform.localPosition,
					new Vector3(
						gameObject.transform.localPosition.x,
						gameObject.transform.localPosition.y + yOffset,
						gameObject.transform.localPosition.z),
					ySpeed * Time.deltaTime);
			} else {
				doingY = false;
				NewRandomY();
			}
		} else {
			if(gameObject.transform.localPosition.y > startY - yOffset + 0.1f) {
				gameObject.transform.localPosition = Vector3.Lerp(
					gameObject.transform.localPosition,
					new Vector3(
						gameObject.transform.localPosition.x,
						gameObject.transform.localPosition.y - yOffset,
						gameObject.transform.localPosition.z),
					ySpeed * Time.deltaTime);
			} else {
				doingY = true;
				NewRandomY();
			}
		}
		// Move z position by offset
		if(doingZ) {
			// The z axis follows the same rules, with its own offset and speed.
			if(gameObject.transform.localPosition.z < startZ + zOffset - 0.1f) {
				gameObject.transform.localPosition = Vector3.Lerp(
					gameObject.transform.localPosition,
					new Vector3(
						gameObject.transform.localPosition.x,
						gameObject.transform.localPosition.y,
						gameObject.transform.localPosition.z + zOffset),
					zSpeed * Time.deltaTime);
			} else {
				doingZ = false;
				NewRandomZ();
			}
		} else {
			if(gameObject.transform.localPosition.z > startZ -zOffset + 0.1f) {
				gameObject.transform.localPosition = Vector3.Lerp(
					gameObject.transform.localPosition,
					new Vector3(
						gameObject.transform.localPosition.x,
						gameObject.transform.localPosition.y,
						gameObject.transform.localPosition.z - zOffset),
					zSpeed * Time.deltaTime);
			} else {
				doingZ = true;
				NewRandomZ();
			}
		}
	}

	/// <summary>
	/// The offset is drawn between 0.1 and 0.5 and the speed between 0.3 and 1.5.
	/// </summary>
	void NewRandomX() {
		xOffset = Random.Range (0.1f, 0.5f);
		xSpeed = Random.Range (0.3f, 1.5f);
	}

	void NewRandomY() {
		yOffset = Random.Range (0.1f, 0.5f);
		ySpeed = Random.Range (0.3f, 1.5f);
	}

	void NewRandomZ() {
		zOffset = Random.Range (0.1f, 0.5f);
		zSpeed = Random.Range (0.3f, 1.5f);
	}
}
