/*
 * Operates a crane from four touch buttons drawn in OnGUI: left and right rotate it about its
 * local z axis, while up and down raise and lower the magnet by stretching the rope. Each button
 * tracks the finger holding it in a FID field (-1 for none) and swaps between a normal and a
 * larger pressed rect. Rotation eases in and coasts to a stop after release, and rope length
 * follows a 0 to 1 movementVal. Lowering is blocked on any frame where downLimit is set, which
 * CraneMagnet does while its magnet touches something.
 */
using System;
using UnityEngine;

public class CraneControls : MonoBehaviour
{
	public GameObject rope;

	public GameObject craneMagnet;

	/// <summary>
	/// Magnet local y at movementVal 0; magnetMaxPosY is its height at 1, with linear placement
	/// between them.
	/// </summary>
	public float magnetInitialPosY;

	/// <summary>
	/// Rope local y scale at movementVal 0, paired with ropeMaxScaleY at 1.
	/// </summary>
	public float ropeInitialScaleY;

	public float magnetMaxPosY;

	public float ropeMaxScaleY;

	public AudioClip magnetFX;

	public AudioSource audio2;

	private Texture2D upT;

	private Texture2D downT;

	private Texture2D rightT;

	private Texture2D leftT;

	private float rotationVal;

	private float movementVal;

	private Rect upRect;

	private Rect upRectP;

	private Rect upRectN;

	private Rect downRect;

	private Rect downRectP;

	private Rect downRectN;

	private Rect rightRect;

	private Rect rightRectP;

	private Rect rightRectN;

	private Rect leftRect;

	private Rect leftRectP;

	private Rect leftRectN;

	private int upFID;

	private int downFID;

	private int leftFID;

	private int rightFID;

	/// <summary>
	/// Set by CraneMagnet each frame it is in contact and cleared at the end of every Update here,
	/// so it blocks lowering only while contact lasts.
	/// </summary>
	[HideInInspector]
	public bool downLimit;

	/// <summary>
	/// Makes magnetFX play once per press of up or down instead of every frame.
	/// </summary>
	private bool magnetSoundON;

	private void Start()
	{
		this.audio2.Stop();
		this.magnetSoundON = false;
		this.upFID = -1;
		this.downFID = -1;
		this.leftFID = -1;
		this.rightFID = -1;
		this.downLimit = false;
		this.rope.transform.localScale = new Vector3(this.rope.transform.localScale.x, this.ropeInitialScaleY, this.rope.transform.localScale.z);
		this.craneMagnet.transform.localPosition = new Vector3(this.rope.transform.localPosition.x, this.magnetInitialPosY, this.rope.transform.localPosition.x);
		this.rotationVal = 0f;
		this.movementVal = 0f;
		// Button sides use screen height so they stay square; pressed rects are 0.025 of the
		// height larger and shifted up and left so they grow around roughly the same spot.
		this.leftRectN = new Rect(Screen.width * 0.025f, Screen.height * 0.75f, Screen.height * 0.2f, Screen.height * 0.2f);
		this.leftRectP = new Rect(Screen.width * 0.0125f, Screen.height * 0.7375f, Screen.height * 0.225f, Screen.height * 0.225f);
		this.leftRect = this.leftRectN;
		this.rightRectN = new Rect(Screen.width * 0.2f, Screen.height * 0.75f, Screen.height * 0.2f, Screen.height * 0.2f);
		this.rightRectP = new Rect(Screen.width * 0.1875f, Screen.height * 0.7375f, Screen.height * 0.225f, Screen.height * 0.225f);
		this.rightRect = this.rightRectN;
		this.upRectN = new Rect(Screen.width * 0.675f, Screen.height * 0.75f, Screen.height * 0.2f, Screen.height * 0.2f);
		this.upRectP = new Rect(Screen.width * 0.6625f, Screen.height * 0.7375f, Screen.height * 0.225f, Screen.height * 0.225f);
		this.upRect = this.upRectN;
		this.downRectN = new Rect(Screen.width * 0.85f, Screen.height * 0.75f, Screen.height * 0.2f, Screen.height * 0.2f);
		this.downRectP = new Rect(Screen.width * 0.8375f, Screen.height * 0.7375f, Screen.height * 0.225f, Screen.height * 0.225f);
		this.downRect = this.downRectN;
	}

	private void Awake()
	{
		this.upT = (Resources.Load("UP@", typeof(Texture2D)) as Texture2D);
		this.downT = (Resources.Load("DOWN@", typeof(Texture2D)) as Texture2D);
		this.leftT = (Resources.Load("LEFT@", typeof(Texture2D)) as Texture2D);
		this.rightT = (Resources.Load("RIGHT@", typeof(Texture2D)) as Texture2D);
	}

	private void Update()
	{
		// Keeps the main audio source playing while HTC_LevelControl.currentState is 3.
		if (HTC_LevelControl.currentState == 3 && !base.audio.isPlaying)
		{
			base.audio.Play();
		}
		foreach (Touch touch in Input.touches)
		{
			// Flips y into GUI coordinates, which measure from the top.
			Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);
			// Held touches drive the buttons; a held finger that slides off a button it owns
			// releases that button.
			if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
			{
				if (this.leftRect.Contains(point))
				{
					if (!this.audio2.isPlaying)
					{
						this.audio2.Play();
					}
					this.leftFID = touch.fingerId;
					this.rightFID = -1;
					this.leftRect = this.leftRectP;
					this.rightRect = this.rightRectN;
					// Eases rotationVal toward -0.2 but clamps it to ±0.15, so the turn builds up
					// to 0.15° per frame; from 0 at dt 0.02 the first frame gives (-0.2)(0.04) =
					// -0.008.
					this.rotationVal = Mathf.Lerp(this.rotationVal, -0.2f, Time.deltaTime * 2f);
					this.rotationVal = Mathf.Clamp(this.rotationVal, -0.15f, 0.15f);
					base.transform.Rotate(new Vector3(0f, 0f, this.rotationVal));
				}
				else if (this.rightRect.Contains(point))
				{
					if (!this.audio2.isPlaying)
					{
						this.audio2.Play();
					}
					this.leftFID = -1;
					this.rightFID = touch.fingerId;
					this.leftRect = this.leftRectN;
					this.rightRect = this.rightRectP;
					this.rotationVal = Mathf.Lerp(this.rotationVal, 0.2f, Time.deltaTime * 2f);
					this.rotationVal = Mathf.Clamp(this.rotationVal, -0.15f, 0.15f);
					base.transform.Rotate(new Vector3(0f, 0f, this.rotationVal));
				}
				else if (this.leftFID == touch.fingerId)
				{
					if (this.audio2.isPlaying)
					{
						this.audio2.Stop();
					}
					this.leftFID = -1;
					this.leftRect = this.leftRectN;
				}
				else if (this.rightFID == touch.fingerId)
				{
					if (this.audio2.isPlaying)
					{
						this.audio2.Stop();
					}
					this.rightFID = -1;
					this.rightRect = this.rightRectN;
				}
				// Up and down are checked apart from left and right, so one finger on each pair
				// can work both at once.
				if (this.upRect.Contains(point))
				{
					if (!this.magnetSoundON)
					{
						this.magnetSoundON = true;
						base.audio.PlayOneShot(this.magnetFX);
					}
					this.upFID = touch.fingerId;
					this.downFID = -1;
					this.upRect = this.upRectP;
					this.downRect = this.downRectN;
					// Targets of -0.2 and 1.2 lie outside 0 to 1, so after clamping movementVal
					// actually reaches 0 or 1; at the 0.1 rate lowering from 0 at dt 0.02 gives
					// 1.2 × 0.002 = 0.0024.
					this.movementVal = Mathf.Lerp(this.movementVal, -0.2f, Time.deltaTime * 0.1f);
					this.movementVal = Mathf.Clamp(this.movementVal, 0f, 1f);
					// Rope scale and magnet height are both linear in movementVal, so the magnet
					// tracks the rope's end; x and z scale are reset to 1.
					this.rope.transform.localScale = new Vector3(1f, this.ropeInitialScaleY + this.movementVal * (this.ropeMaxScaleY - this.ropeInitialScaleY), 1f);
					this.craneMagnet.transform.localPosition = new Vector3(this.rope.transform.localPosition.x, this.magnetInitialPosY + this.movementVal * (this.magnetMaxPosY - this.magnetInitialPosY), this.rope.transform.localPosition.x);
				}
				else if (this.downRect.Contains(point) && !this.downLimit)
				{
					if (!this.magnetSoundON)
					{
						this.magnetSoundON = true;
						base.audio.PlayOneShot(this.magnetFX);
					}
					this.upFID = -1;
					this.downFID = touch.fingerId;
					this.upRect = this.upRectN;
					this.downRect = this.downRectP;
					this.movementVal = Mathf.Lerp(this.movementVal, 1.2f, Time.deltaTime * 0.1f);
					this.movementVal = Mathf.Clamp(this.movementVal, 0f, 1f);
					this.rope.transform.localScale = new Vector3(1f, this.ropeInitialScaleY + this.movementVal * (this.ropeMaxScaleY - this.ropeInitialScaleY), 1f);
					this.craneMagnet.transform.localPosition = new Vector3(this.rope.transform.localPosition.x, this.magnetInitialPosY + this.movementVal * (this.magnetMaxPosY - this.magnetInitialPosY), this.rope.transform.localPosition.x);
				}
				else if (this.upFID == touch.fingerId)
				{
					this.magnetSoundON = false;
					this.upFID = -1;
					this.upRect = this.upRectN;
				}
				else if (this.downFID == touch.fingerId)
				{
					this.magnetSoundON = false;
					this.downFID = -1;
					this.downRect = this.downRectN;
				}
			}
			// A lifted finger releases whichever buttons lie under its last position, regardless
			// of which finger owned them.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (this.leftRect.Contains(point))
				{
					if (this.audio2.isPlaying)
					{
						this.audio2.Stop();
					}
					this.leftRect = this.leftRectN;
					this.leftFID = -1;
				}
				if (this.rightRect.Contains(point))
				{
					if (this.audio2.isPlaying)
					{
						this.audio2.Stop();
					}
					this.rightRect = this.rightRectN;
					this.rightFID = -1;
				}
				if (this.upRect.Contains(point))
				{
					this.magnetSoundON = false;
					this.upRect = this.upRectN;
					this.upFID = -1;
				}
				if (this.downRect.Contains(point))
				{
					this.magnetSoundON = false;
					this.downRect = this.downRectN;
					this.downFID = -1;
				}
			}
		}
		// With neither rotate button held, rotationVal decays toward 0 at rate dt so the crane
		// coasts, snapping to 0 once within ±0.0075.
		if (this.rightFID == -1 && this.leftFID == -1)
		{
			this.rotationVal = Mathf.Lerp(this.rotationVal, 0f, Time.deltaTime);
			if (this.rotationVal <= 0.0075f && this.rotationVal >= -0.0075f)
			{
				this.rotationVal = 0f;
			}
			base.transform.Rotate(new Vector3(0f, 0f, this.rotationVal));
		}
		// Cleared after use; CraneMagnet sets it again next frame if contact continues.
		this.downLimit = false;
	}

	private void OnGUI()
	{
		GUI.DrawTexture(this.leftRect, this.leftT);
		GUI.DrawTexture(this.rightRect, this.rightT);
		GUI.DrawTexture(this.upRect, this.upT);
		GUI.DrawTexture(this.downRect, this.downT);
	}
}
