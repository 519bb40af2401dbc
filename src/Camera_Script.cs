/*
 * Drives the main camera around a globe: the camera rides a circle of radius 250 centred at (0,
 * -250). Each frame, the mouse wheel or a two-finger pinch sets a scroll amount, which Zoom turns
 * into a clamped orthographic size. A mouse drag over the globe slides the camera along the circle
 * and tilts it. The zoom is written to GameData.cameraZoom every frame and restored in Start.
 * ShakeCamera starts a chain of Invoke calls that rocks the camera left and right three times.
 */
using UnityEngine;
using UnityEngine.UI;

public class Camera_Script : MonoBehaviour {
	public Slider cameraSlider;
	float targetOrtho;
	float move;
	float scroll;
	float zoomSpeed = 4f;
	float minOrtho = 1f;
	float maxOrtho = 60;
	float shake;
	int shaken;
	void Start () {
		if (GameData.cameraZoom != 0f) {
			Camera.main.orthographicSize = GameData.cameraZoom;
		}
		targetOrtho = Camera.main.orthographicSize;
	}


	public void ShakeCamera () {
		// The angle shrinks as the view zooms out: size 5 gives 5 / 5 * 5 = 5 degrees, and size 25
		// gives 1 degree.
		shake = 5f / Camera.main.orthographicSize * 5f;
		shaken = 0;
		ShakeLeft ();
	}
	void ShakeLeft () {
		transform.Rotate (new Vector3 (0f, 0f, -shake));
		Invoke ("ShakeRight", 0.05f);
	}
	void ShakeRight () {
		transform.Rotate (new Vector3 (0f, 0f, shake));
		shaken++;
		// Each ShakeRight undoes the preceding ShakeLeft, so after three pairs the net rotation is
		// zero.
		if (shaken < 3) {
			Invoke ("ShakeLeft", 0.05f);
		}
	}

	void MoveCamera (float movement) {
		move += movement;
		// The step is added to move before this check, so a rejected step still counts and moving
		// back must first cancel it.
		if (Mathf.Abs (move) > 25f) {
			return;
		}
		transform.position = new Vector3 (transform.position.x + movement, (Mathf.Sqrt (62500f - Mathf.Pow (transform.position.x, 2f)) - 250f), -100f);
		// Tilts by movement/250 radians, the angle a step of that length sweeps on a radius-250
		// circle; for example, a step of 2.5 gives about 0.57 degrees.
		transform.Rotate (new Vector3 (0f, 0f, Mathf.Rad2Deg * (-movement / 250f)));
	}
	void ShiftControl () {
		// Passes the slider's change since the last call as the step, then sets move to the
		// absolute slider value.
		MoveCamera (cameraSlider.value - move);
		move = cameraSlider.value;
	}
	void Zoom () {
		if (scroll != 0f) {
			// The step scales with the current size, so size 10 with scroll 0.1 lowers the target
			// by 0.1 * 4 * 10 * 0.1 = 0.4.
			targetOrtho -= scroll * zoomSpeed * Camera.main.orthographicSize * 0.1f;
			targetOrtho = Mathf.Clamp (targetOrtho, minOrtho, maxOrtho);
			GameObject.Find ("System").GetComponent<Sky_Script> ().ChangeColor ();
		}
		// Applied at once, so the size jumps straight to the target with no easing.
		Camera.main.orthographicSize = targetOrtho;
	}
	void PinchToZoomControl () {
		if (Input.touchCount == 2) {
			// Store both touches.
			Touch touchZero = Input.GetTouch (0);
			Touch touchOne = Input.GetTouch (1);
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			// Fingers moving 100 pixels apart give (-100) * -0.003 = 0.3, the same sign as
			// wheel-up, so the view zooms in.
			scroll = (prevTouchDeltaMag - touchDeltaMag) * -0.003f;
		}
	}
	Vector3 before;
	Vector2 last;
	bool MouseOverGlobe () {
		// True when the world point under the cursor is within 246 units of the globe centre, just
		// inside the 250 radius.
		if (Vector2.Distance (Camera.main.ScreenToWorldPoint (Input.mousePosition), new Vector2 (0f, -250f)) < 246f) {
			return true;
		} else {
			return false;
		}
	}
	void TouchSwipe () {
		if (Input.GetMouseButtonDown (0)) {
			before = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}
		if (Input.GetMouseButton (0)) {
			float distance = Camera.main.ScreenToWorldPoint (Input.mousePosition).x - before.x;
			// Negated so the globe follows the drag; before is refreshed so each frame applies
			// only that frame's delta.
			MoveCamera (-distance);
			before = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}
	}
	void Update () {
		GameData.cameraZoom = Camera.main.orthographicSize;
		scroll = Input.GetAxis ("Mouse ScrollWheel");
		PinchToZoomControl ();
		Zoom ();
		if (targetOrtho != Camera.main.orthographicSize) {
			GameObject.Find ("System").GetComponent<Sky_Script> ().ChangeColor ();
		}
		last = Useful.AdaptMousePosition ();
		if (MouseOverGlobe ()) {
			TouchSwipe ();
		}
	}
}
