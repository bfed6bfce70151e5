using UnityEngine;

/// <summary>
/// Flies the helicopter. The calibrated tilt sets the forward speed (y) and turns it about world up
/// (x); touch buttons climb, descend and open or close the magnet.
/// </summary>
public class HeliController : MonoBehaviour
{
	public float currentSpeed;
	public float maxSpeed = 30;
	public float turnSpeed = 45;
	public float climbSpeed = 3;
	[HideInInspector]
	public bool magnetOpened, attached, downLimit;
	private Texture2D upT, downT, magnetT;
	private Rect upRect, upRectP, upRectN, downRect, downRectP, downRectN, magnetRect, magnetRectP, magnetRectN;

	void Awake ()
	{
		upT = Resources.Load("UP@", typeof(Texture2D)) as Texture2D;
		downT = Resources.Load("DOWN@", typeof(Texture2D)) as Texture2D;
		magnetT = Resources.Load("MAGNET@", typeof(Texture2D)) as Texture2D;
	}

	void Start ()
	{
		currentSpeed = 0;
		magnetOpened = false;
		attached = false;
		downLimit = false;
		upRectN = new Rect(Screen.width*0.675f, Screen.height*0.75f, Screen.height*0.2f, Screen.height*0.2f);
		upRectP = new Rect(Screen.width*0.6625f, Screen.height*0.7375f, Screen.height*0.225f, Screen.height*0.225f);
		downRectN = new Rect(Screen.width*0.85f, Screen.height*0.75f, Screen.height*0.2f, Screen.height*0.2f);
		downRectP = new Rect(Screen.width*0.8375f, Screen.height*0.7375f, Screen.height*0.225f, Screen.height*0.225f);
		magnetRectN = new Rect(Screen.width*0.025f, Screen.height*0.75f, Screen.height*0.2f, Screen.height*0.2f);
		magnetRectP = new Rect(Screen.width*0.0125f, Screen.height*0.7375f, Screen.height*0.225f, Screen.height*0.225f);
		magnetRect = magnetRectN;
	}

	void Update ()
	{
		// Tilting forward (y below the calibrated pose) flies forward, backward flies back.
		currentSpeed = Mathf.Lerp(currentSpeed, -AccelerometerCalibrator.CalliberatedInput.y * maxSpeed, Time.deltaTime);
		transform.rotation = Quaternion.AngleAxis(AccelerometerCalibrator.CalliberatedInput.x * turnSpeed * Time.deltaTime, Vector3.up) * transform.rotation;
		transform.position += transform.forward * currentSpeed * Time.deltaTime;

		upRect = upRectN;
		downRect = downRectN;
		foreach(Touch touch in Input.touches)
		{
			Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);
			// A load is let go only in its target zone, so the magnet stays open while one hangs.
			if(touch.phase == TouchPhase.Began && magnetRect.Contains(point) && !attached)
			{
				magnetOpened = !magnetOpened;
			}
			if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
			{
				if(upRect.Contains(point))
				{
					upRect = upRectP;
					transform.position += Vector3.up * climbSpeed * Time.deltaTime;
				}
				else if(downRect.Contains(point) && !downLimit)
				{
					downRect = downRectP;
					transform.position -= Vector3.up * climbSpeed * Time.deltaTime;
				}
			}
		}
		magnetRect = magnetOpened ? magnetRectP : magnetRectN;

		// Cleared each frame. DummyTruckScript sets it again every frame while the load is near the
		// ground.
		downLimit = false;
	}

	void OnGUI ()
	{
		GUI.DrawTexture(upRect, upT);
		GUI.DrawTexture(downRect, downT);
		GUI.DrawTexture(magnetRect, magnetT);
	}
}
