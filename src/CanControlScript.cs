/*
 * Turns held touches on four screen buttons into a target speed and steering, eases the truck
 * toward them and moves its transform directly each frame. Update picks each button's normal or
 * pressed rect, and OnGUI draws the rect Update last chose, so the pressed look needs no other
 * state. Start must build the rects before the first Update tests them. Entering a trigger tagged
 * Target sets the static HTC_LevelScript.reached flag.
 */
using UnityEngine;

/// <summary>
/// Drives the truck with touch buttons: UP forward, DOWN back, LEFT and RIGHT steer while it moves.
/// Reaching the target inside the opened container meets the truck level's goal.
/// </summary>
public class CanControlScript : MonoBehaviour
{
	public float maxSpeed = 10;
	public float turnSpeed = 40;
	private float speed, turn;
	private Texture2D upT, downT, leftT, rightT;
	private Rect upRect, upRectP, upRectN, downRect, downRectP, downRectN, leftRect, leftRectP, leftRectN, rightRect, rightRectP, rightRectN;

	void Awake ()
	{
		upT = Resources.Load("UP@", typeof(Texture2D)) as Texture2D;
		downT = Resources.Load("DOWN@", typeof(Texture2D)) as Texture2D;
		leftT = Resources.Load("LEFT@", typeof(Texture2D)) as Texture2D;
		rightT = Resources.Load("RIGHT@", typeof(Texture2D)) as Texture2D;
	}

	void Start ()
	{
		speed = 0;
		turn = 0;
		// Rects are in GUI space with a top-left origin, hence the flipped touch y below, and
		// their sizes follow the screen height so the buttons stay square. On a 1000 by 600
		// screen, leftRectN is (25, 450, 120, 120).
		leftRectN = new Rect(Screen.width*0.025f, Screen.height*0.75f, Screen.height*0.2f, Screen.height*0.2f);
		leftRectP = new Rect(Screen.width*0.0125f, Screen.height*0.7375f, Screen.height*0.225f, Screen.height*0.225f);
		rightRectN = new Rect(Screen.width*0.2f, Screen.height*0.75f, Screen.height*0.2f, Screen.height*0.2f);
		rightRectP = new Rect(Screen.width*0.1875f, Screen.height*0.7375f, Screen.height*0.225f, Screen.height*0.225f);
		upRectN = new Rect(Screen.width*0.675f, Screen.height*0.75f, Screen.height*0.2f, Screen.height*0.2f);
		upRectP = new Rect(Screen.width*0.6625f, Screen.height*0.7375f, Screen.height*0.225f, Screen.height*0.225f);
		downRectN = new Rect(Screen.width*0.85f, Screen.height*0.75f, Screen.height*0.2f, Screen.height*0.2f);
		downRectP = new Rect(Screen.width*0.8375f, Screen.height*0.7375f, Screen.height*0.225f, Screen.height*0.225f);
	}

	void Update ()
	{
		float wantedSpeed = 0;
		float wantedTurn = 0;
		// Every button falls back to its normal rect each frame, so a released button is drawn
		// unpressed again.
		leftRect = leftRectN;
		rightRect = rightRectN;
		upRect = upRectN;
		downRect = downRectN;
		foreach(Touch touch in Input.touches)
		{
			Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);
			// A touch counts only while it is held, so the frame a finger lands and the frame it
			// lifts add nothing.
			if(touch.phase != TouchPhase.Stationary && touch.phase != TouchPhase.Moved)
				continue;
			// After a hit the button's rect becomes the larger pressed one, so later touches in
			// the same frame are tested against that rect; the later touch also decides the
			// direction.
			if(leftRect.Contains(point))
			{
				leftRect = leftRectP;
				wantedTurn = -1;
			}
			else if(rightRect.Contains(point))
			{
				rightRect = rightRectP;
				wantedTurn = 1;
			}
			if(upRect.Contains(point))
			{
				upRect = upRectP;
				wantedSpeed = maxSpeed;
			}
			else if(downRect.Contains(point))
			{
				downRect = downRectP;
				wantedSpeed = -maxSpeed * 0.5f;
			}
		}
		// Speed and steering ease toward what the buttons ask, as the crane's values do; the truck
		// turns only as fast as it moves.
		speed = Mathf.Lerp(speed, wantedSpeed, Time.deltaTime);
		turn = Mathf.Lerp(turn, wantedTurn, Time.deltaTime * 2);
		// Scaling by speed / maxSpeed stops the truck turning while it stands still and flips
		// steering in reverse. At full speed and full turn it yaws 40 degrees a second; at the
		// reverse speed of -5 it yaws -20.
		transform.Rotate(new Vector3(0, turn * turnSpeed * Time.deltaTime * speed / maxSpeed, 0));
		transform.position += transform.forward * speed * Time.deltaTime;
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Target")
			HTC_LevelScript.reached = true;
	}

	void OnGUI ()
	{
		// Whichever rect Update chose is drawn, so a held button shows larger.
		GUI.DrawTexture(leftRect, leftT);
		GUI.DrawTexture(rightRect, rightT);
		GUI.DrawTexture(upRect, upT);
		GUI.DrawTexture(downRect, downT);
	}
}
