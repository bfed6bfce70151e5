/*
 * Places the camera in one of four views, cycled by tapping an on-screen button. View 0 follows
 * target, offset to its right and raised, while looking at lookAtObject; views 1 to 3 copy the
 * transforms in camPositions. The button is drawn in OnGUI and hidden while paused or when show is
 * false.
 */
using System;
using UnityEngine;

public class CraneCameraScript : MonoBehaviour
{
	public Transform target;

	public Transform lookAtObject;

	public float distance;

	public float height;

	private Texture2D camButtonT;

	private Rect camRect;

	private Rect camRectP;

	private Rect camRectN;

	private int camPos;

	public Transform[] camPositions = new Transform[3];

	public static bool show = true;

	private void Start()
	{
		this.camPos = 0;
		// The pressed rect is 0.025 of the width larger and shifted left by half that, so the
		// button swells in place; both rects use screen width for height to stay square.
		this.camRectN = new Rect(Screen.width * 0.85f, Screen.height * 0.025f, Screen.width * 0.10f, Screen.width * 0.10f);
		this.camRectP = new Rect(Screen.width * 0.8375f, Screen.height * 0.0125f, Screen.width * 0.125f, Screen.width * 0.125f);
		this.camRect = this.camRectN;
	}

	private void Awake()
	{
		this.camButtonT = (Resources.Load("CAMERA@", typeof(Texture2D)) as Texture2D);
	}

	private void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			// Touch y is flipped because GUI rects measure from the top of the screen.
			Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);
			// With several touches, the last one processed decides whether the button looks
			// pressed.
			if (this.camRect.Contains(point))
			{
				this.camRect = this.camRectP;
				if (touch.phase == TouchPhase.Ended)
				{
					this.camPos++;
				}
			}
			else
			{
				this.camRect = this.camRectN;
			}
		}
		if (Input.touchCount == 0)
		{
			this.camRect = this.camRectN;
		}
		// Wraps after view 3, so taps cycle 0, 1, 2, 3, 0.
		if (this.camPos > 3)
		{
			this.camPos = 0;
		}
		switch (this.camPos)
		{
		case 0:
			base.transform.position = this.target.position + this.target.right * this.distance + Vector3.up * this.height;
			base.transform.up = this.target.transform.forward;
			base.transform.LookAt(this.lookAtObject);
			break;
		case 1:
			base.transform.position = this.camPositions[0].position;
			base.transform.rotation = this.camPositions[0].rotation;
			break;
		case 2:
			base.transform.position = this.camPositions[1].position;
			base.transform.rotation = this.camPositions[1].rotation;
			break;
		case 3:
			base.transform.position = this.camPositions[2].position;
			base.transform.rotation = this.camPositions[2].rotation;
			break;
		}
	}

	private void OnGUI()
	{
		if (!Pause.p && show)
		{
			GUI.DrawTexture(this.camRect, this.camButtonT);
		}
	}
}
