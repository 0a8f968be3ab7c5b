/*
 * Drives the level's on-screen flow. Start caches the game controller, the player's gun handler
 * and the first-person camera, and resets the shared "end" preference to 0. Update turns a
 * two-finger pinch into gun zoom steps. OnGUI reads the game controller's levelStarted and
 * levelComplete flags on each GUI event and picks one of three views: the pre-level view, which
 * drifts an objective camera, the in-game cursor lock, or the cursor release at level end. Started
 * switches from the objective camera to the play cameras once, and the win and lose menus draw
 * end-of-level panels with navigation buttons.
 */
#region Namespaces

using UnityEngine;

#endregion

public class UIController : MonoBehaviour
{
	public GUISkin skin;
	GameController game;
	GunHanddle gunHandle;
	Camera FPSCamera;
	
	public GUIStyle foobar;
	public Texture2D aimTexture;
	public Texture2D shootTexture;

	public GameObject objectiveCamera;
	public GameObject objectiveTarget;
	
	public Texture2D bigObjectiveBackground;

	// Use this for initialization
	void Start ()
	{
		// Setting "end" to 0 keeps adscript2 from drawing its buttons during the level; mainmenuad
		// sets it back to 1.
		PlayerPrefs.SetInt("end", 0);
		// Each lookup goes by exact object name, and a missing object makes that line throw,
		// leaving the later fields unset.
		game = GameObject.Find("GameController").GetComponent<GameController>();
		gunHandle = GameObject.Find("Player").GetComponent<GunHanddle>();
		FPSCamera = GameObject.Find("FPSCamera").GetComponent<Camera>();
		// The camera's own field of view replaces the 60 default, so the tracked value starts from
		// the scene's setting.
		fieldOfView = FPSCamera.fieldOfView;
	}

	public float perspectiveZoomSpeed = 0.5f; 
	private float fieldOfView = 60f;

	// Update is called once per frame
	void Update ()
	{
		// If there are two touches on the device...
		if (Input.touchCount == 2 )
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
 
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
 
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
 
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// Pinching in shrinks the finger gap, which makes the difference positive and the
			// tracked value grow; spreading the fingers makes it shrink. Example: a gap going from
			// 200 to 220 pixels gives -20 × 0.5 = -10.
			fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
			// The clamp holds the value between 10 and 30 degrees, so a start of 60 drops to 30 on
			// the first pinch.
			fieldOfView = Mathf.Clamp(fieldOfView , 10f, 30f);
			
			// Each pinch frame moves the gun zoom by one step: -1 when the fingers close and +1
			// when they spread (the -10 above gives +1); an unchanged gap sends nothing.
			if (deltaMagnitudeDiff * perspectiveZoomSpeed > 0)
			{
				gunHandle.ZoomAdjust(-1);
			}
			
			if (deltaMagnitudeDiff * perspectiveZoomSpeed < 0)
			{
				gunHandle.ZoomAdjust(1);
			}
		}
	}

	/// <summary>
	/// Draws the loss panel: a background, a title and text, Retry to reload the current scene,
	/// Menu to load scene 0, and a button that opens a store search.
	/// </summary>
	void androidLoseMenu()
	{
		GUI.DrawTexture(Helper.OffsetRect(-240, -225, 320, 434), bigObjectiveBackground);
		GUILayout.BeginArea(Helper.OffsetRect(-210, -155, 270, 250));
		GUILayout.Label("You lost!", skin.GetStyle("LevelCompleteTitle"));
		// Empty labels act as vertical spacers in the layout.
		GUILayout.Label(string.Empty);
		GUILayout.Label("You didn't manage to kill all of the targets in the time given.", skin.GetStyle("LevelCompleteText"));
		GUILayout.Label(string.Empty);
		GUILayout.Label(string.Empty);

		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button("Retry")) {
			Application.LoadLevel(Application.loadedLevel);
		}
	
		if (GUILayout.Button("Menu")) {
			Application.LoadLevel(0);
		}
		GUILayout.EndHorizontal();		
		
		if (GUILayout.Button("More Games")) {
			Application.OpenURL("market://search?q=pub:Bit+of+Game");
		}
		
		GUILayout.EndArea();
	}
	
	void androidWinMenu()
	{
		GUI.DrawTexture(Helper.OffsetRect(-240, -225, 320, 434), bigObjectiveBackground);
		GUILayout.BeginArea(Helper.OffsetRect(-210, -155, 270, 250));
		GUILayout.Label("Well Done!", skin.GetStyle("LevelCompleteTitle"));
		GUILayout.Label(string.Empty);
		// The remaining timer is rounded to whole seconds, so 12.6 shows as 13.
		GUILayout.Label("You killed all of your targets with " + Mathf.Round(game.timer).ToString() + " seconds left.", skin.GetStyle("LevelCompleteText"));
		GUILayout.Label(string.Empty);
		GUILayout.Label(string.Empty);

		GUILayout.BeginHorizontal();
		
		// Next appears only when a later scene exists in the build: at scene 2 of 4, 3 < 4 shows
		// it; at scene 3 it is hidden.
		if (Application.loadedLevel+1 < Application.levelCount) {
			if (GUILayout.Button("Next")) {
				Application.LoadLevel(Application.loadedLevel+1);
			}
		}
		
		if (GUILayout.Button("Menu")) {
			Application.LoadLevel(0);
		}
		GUILayout.EndHorizontal();
		
		if (GUILayout.Button("More Games")) {
			Application.OpenURL("market://search?q=pub:Bit+of+Game");
		}
		
		GUILayout.EndArea();
	}

	void OnGUI()
	{
		
		GUI.skin = skin;
		
		// These three checks are independent. Before the start the objective view is drawn, during
		// play the cursor is locked, and once the level is complete the cursor is released on
		// every event.
		if (game.levelStarted && !game.levelComplete)
		{
			InGameGUI();
		}
		
		if (!game.levelStarted)
		{
			PreLevelGUI();
		}
		
		if (game.levelComplete)
		{
			Screen.lockCursor = false;
		}
		
	}

	public void HitPoint(Vector3 position, string point)
	{

	}
	
	void InGameGUI()
	{
		// The lock is applied again on every GUI event during play.
		Screen.lockCursor = true;
	}

	void PreLevelGUI()
	{
		Screen.showCursor = true;
		Screen.lockCursor = false;
		
		// Aiming at the target before each drift keeps it centred while the camera slides
		// sideways, so the view circles around it.
		objectiveCamera.transform.LookAt(objectiveTarget.transform);
		// OnGUI can run several times per frame, once per GUI event, so the drift waits for the
		// frame's one repaint.
		if (Event.current.type == EventType.Repaint)
			objectiveCamera.transform.Translate(Vector3.right*(Time.deltaTime/3));
	}
	
	void Started()
	{
		// The guard means only the first call switches cameras; later calls do nothing.
		if (game.levelStarted)
		{
			return;
		}
		
		game.levelStarted = true;
		// Play uses two cameras, the first-person view and a separate gun view; the objective
		// camera is turned off so it stops rendering.
		GameObject.Find("FPSCamera").camera.enabled = true;
		GameObject.Find("GunView").camera.enabled = true;
		objectiveCamera.camera.enabled = false;
	}

}
