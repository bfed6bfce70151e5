using UnityEngine;

/// <summary>
/// A camera that eases to a place behind and above its target and looks at it. Its CAMERA button
/// switches between the far view and a near one at half the distance and height.
/// </summary>
public class SmoothFollowBB : MonoBehaviour
{
	public Transform target;
	public float distance = 12;
	public float height = 6;
	public float damping = 3;
	/// <summary>
	/// Cleared by HTC_Help while help shows, as CraneCameraScript.show.
	/// </summary>
	public static bool show = true;
	private Texture2D camButtonT;
	private Rect camRect, camRectP, camRectN;
	private bool near;

	void Awake ()
	{
		camButtonT = Resources.Load("CAMERA@", typeof(Texture2D)) as Texture2D;
	}

	void Start ()
	{
		near = false;
		camRectN = new Rect(Screen.width * 0.85f, Screen.height * 0.025f, Screen.width * 0.10f, Screen.width * 0.10f);
		camRectP = new Rect(Screen.width * 0.8375f, Screen.height * 0.0125f, Screen.width * 0.125f, Screen.width * 0.125f);
		camRect = camRectN;
	}

	void Update ()
	{
		camRect = camRectN;
		foreach(Touch touch in Input.touches)
		{
			Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);
			if(camRect.Contains(point) && show && !Pause.p)
			{
				camRect = camRectP;
				if(touch.phase == TouchPhase.Ended)
					near = !near;
			}
		}
	}

	void LateUpdate ()
	{
		// A destroyed target (the crashed heli) leaves the camera where it is.
		if(!target)
			return;
		float scale = near ? 0.5f : 1;
		Vector3 wanted = target.position - target.forward * distance * scale + Vector3.up * height * scale;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target);
	}

	void OnGUI ()
	{
		if(show && !Pause.p)
			GUI.DrawTexture(camRect, camButtonT);
	}
}
