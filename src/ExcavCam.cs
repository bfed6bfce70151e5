/*
 * Moves a camera among three points, which a tap on an on-screen camera icon cycles through.
 * Update reads touches and picks the target point. LateUpdate then eases the camera toward that
 * point and aims it at the root object. OnGUI draws the icon unless the game is paused or show is
 * false.
 */
using UnityEngine;

public class ExcavCam : MonoBehaviour {
	private Vector3 targetPosition;
	private Vector3 currentPosition;
	public static bool show = true;
	public Transform[] excavCamPoints = new Transform[3];
	private Texture2D camT;
	private Rect camRect;
	private Rect camRectP;
	private Rect camRectN;
	private int camPos;
	// Use this for initialization
	void Start () {
		camPos=0;
		currentPosition = excavCamPoints[0].position;
		// Both icons are squares sized from screen width. The pressed rect is larger and offset
		// up-left, so the icon looks enlarged for the frame of a tap.
		camRectN = new Rect(Screen.width*0.85f, Screen.height*0.025f, Screen.width*0.1f, Screen.width*0.1f);
		camRectP = new Rect(Screen.width*0.8375f, Screen.height*0.0125f, Screen.width*0.125f, Screen.width*0.125f);
		camRect = camRectN;
	}
	
	void Awake(){
		camT = Resources.Load("CAMERA@",typeof(Texture2D)) as Texture2D;
	}
	void LateUpdate () {
		// Each axis covers deltaTime*2 of the remaining distance per frame. At 60 fps that is
		// about 3.3% per frame.
		currentPosition = new Vector3 (Mathf.Lerp(currentPosition.x, targetPosition.x, Time.deltaTime*2), Mathf.Lerp(currentPosition.y, targetPosition.y, Time.deltaTime*2), Mathf.Lerp(currentPosition.z, targetPosition.z, Time.deltaTime*2));
		transform.position = currentPosition;
		transform.LookAt(transform.root);
	}	
	// Update is called once per frame
	void Update () {
		camRect = camRectN;
		foreach(Touch touch in Input.touches){
			// Touch y is flipped because touches measure from the bottom-left, while GUI rects
			// measure from the top-left.
			Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);
			if(camRect.Contains(point) && touch.phase == TouchPhase.Ended && !Pause.p && show){
				camPos++;
				// Cycles 0, 1, 2 and back to 0, which matches the three points.
				if(camPos>=3)
				camPos=0;
				camRect=camRectP;
			}
		}
		targetPosition = excavCamPoints[camPos].position;
	}
	
	void OnGUI(){
		if(!Pause.p && show)
			GUI.DrawTexture(camRect, camT);
	}
}
