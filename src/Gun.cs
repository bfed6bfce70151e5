using UnityEngine;

/// <summary>
/// The hunter's gun on the camera. The calibrated tilt aims it (x about world up, y about its right
/// axis); the FIRE button shoots along its view.
/// </summary>
public class Gun : MonoBehaviour
{
	/// <summary>
	/// True from Start: the gun is ready.
	/// </summary>
	public static bool allowShoot;
	public float turnSpeed = 30;
	public float range = 500;
	private Texture2D fireT;
	private Rect fireRect, fireRectP, fireRectN;

	void Awake ()
	{
		fireT = Resources.Load("FIRE@", typeof(Texture2D)) as Texture2D;
	}

	void Start ()
	{
		allowShoot = true;
		fireRectN = new Rect(Screen.width * 0.8f, Screen.height * 0.65f, Screen.height * 0.25f, Screen.height * 0.25f);
		fireRectP = new Rect(Screen.width * 0.79f, Screen.height * 0.6375f, Screen.height * 0.275f, Screen.height * 0.275f);
		fireRect = fireRectN;
	}

	void Update ()
	{
		Vector3 tilt = AccelerometerCalibrator.CalliberatedInput;
		transform.rotation = Quaternion.AngleAxis(tilt.x * turnSpeed * Time.deltaTime, Vector3.up) * Quaternion.AngleAxis(tilt.y * turnSpeed * Time.deltaTime, transform.right) * transform.rotation;

		fireRect = fireRectN;
		if(GamePlayScript.pause || GamePlayScript.levelClear || GamePlayScript.gameOver)
			return;
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Began && fireRect.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
			{
				fireRect = fireRectP;
				Shoot();
			}
		}
	}

	// Every shot alarms the animals; a hit on a living one takes all its health at the head and
	// half of it at the body.
	void Shoot ()
	{
		AnimalBehavior.gunFire = true;
		RaycastHit hit;
		if(!Physics.Raycast(transform.position, transform.forward, out hit, range))
			return;
		AnimalBehavior animal = hit.transform.root.GetComponent<AnimalBehavior>();
		if(animal == null || animal.health <= 0)
			return;
		if(hit.collider == animal.myHead)
		{
			animal.health = 0;
			animal.GotHit("HEAD SHOT", "Head");
		}
		else if(hit.collider == animal.myBody)
		{
			animal.health -= 50;
			animal.GotHit("BODY SHOT", "Body");
		}
		if(GamePlayScript.targetNumber <= 0)
			GamePlayScript.levelClear = true;
	}

	void OnGUI ()
	{
		if(!GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver)
			GUI.DrawTexture(fireRect, fireT);
	}
}
