/*
 * Runs a level from load to finish. Awake maps "LoadedLevel" to a phase and a time limit. Start
 * resets the flags, asks HTC_LevelControl to build the phase and sets DummyTruckScript.count. When
 * reached becomes true, Update starts a fade to black that OnGUI draws with blackT. Once the
 * screen is fully black, Update either reloads the scene into the crane phase (level 8 from its
 * heli phase) or reports the level cleared.
 */
using UnityEngine;

public class HTC_LevelScript : MonoBehaviour
{
	/// <summary>
	/// Static flag that Update consumes; Start clears it on each load.
	/// </summary>
	public static bool reached;
	public Transform[] closedContainerPos = new Transform[4];
	public Texture2D blackT;
	
	HTC_LevelControl levelCTRL;
	bool blackout, done, screenIsBlack;
	float val;

	void Start ()
	{
		reached = false;
		blackout = false;
		done = false;
		screenIsBlack = false;
		val = 0;

		levelCTRL.ChangeState();

		// Count follows container count: levels 4 and 5 give 2, 6 and 7 give 3, 8 gives 4, and all
		// others give 1.
		if(PlayerPrefs.GetInt("LoadedLevel") == 5 || PlayerPrefs.GetInt("LoadedLevel") == 4)
			DummyTruckScript.count = 2;
		else if(PlayerPrefs.GetInt("LoadedLevel") == 7 || PlayerPrefs.GetInt("LoadedLevel") == 6)
			DummyTruckScript.count = 3;
		else if(PlayerPrefs.GetInt("LoadedLevel") == 8)
			DummyTruckScript.count = 4;
		else
			DummyTruckScript.count = 1;
	}
	void Awake()
	{
		levelCTRL = gameObject.GetComponent<HTC_LevelControl>();
		
		switch(PlayerPrefs.GetInt("LoadedLevel"))
		{
			case 1:
				HTC_LevelControl.currentState = 1;
				HTC_Timer.timer = 180;
				break;
			case 2:
				HTC_LevelControl.currentState = 2;
				HTC_Timer.timer = 180;
				break;
			case 3:
				HTC_LevelControl.currentState = 3;
				HTC_Timer.timer = 180;
				break;
			case 4:
				HTC_LevelControl.currentState = 2;
				HTC_Timer.timer = 300;
				break;
			case 5:
				HTC_LevelControl.currentState = 3;
				HTC_Timer.timer = 300;
				break;
			case 6:
				HTC_LevelControl.currentState = 2;
				HTC_Timer.timer = 400;
				break;
			case 7:
				HTC_LevelControl.currentState = 3;
				HTC_Timer.timer = 400;
				break;
			case 8:
				// For level 8 the phase is set only when it is still 0, so after the reload with
				// currentState 3 the crane phase is kept and HTC_Timer.timer is not reset.
				if(HTC_LevelControl.currentState == 0)
				{
					HTC_LevelControl.currentState = 2;
					HTC_Timer.timer = 600;
				}
				break;
			default:
				break;
		}

		// Falls back to the truck phase when no case set a phase, e.g. an unlisted level with
		// currentState still 0.
		if(HTC_LevelControl.currentState == 0)
			HTC_LevelControl.currentState = 1;
	}
	void Update ()
	{
		if(blackout)
		{
			// Lerping toward 1.2 instead of 1 lets val actually reach 1; the remaining gap shrinks
			// by a factor of (1 - deltaTime) each frame, so from 0 it takes about 1.8 s of scaled
			// time.
			val = Mathf.Lerp(val, 1.2f, Time.deltaTime);
			if(val >= 1.0f)
			{
				val = 1.0f;
				screenIsBlack = true;
			}
		}

		if(reached)
		{
			// Cleared at once so one arrival triggers one fade.
			reached = false;
			blackout = true;
			// Level 8 marks completion only in its crane phase, because its heli phase leads to a
			// reload instead.
			if(PlayerPrefs.GetInt("LoadedLevel") < 8)
				Pause.missionCompleting = true;
			if(PlayerPrefs.GetInt("LoadedLevel") == 8 && HTC_LevelControl.currentState == 3)
				Pause.missionCompleting = true;
		}

		if(screenIsBlack && !done)
		{
			// screenIsBlack stays true, so done keeps the reload or clear from repeating every
			// frame.
			done = true;

			if(PlayerPrefs.GetInt("LoadedLevel") == 8 && HTC_LevelControl.currentState == 2)
			{
				HTC_LevelControl.currentState = 3;
				Application.LoadLevel(Application.loadedLevel);
			}
			else
			{
				levelCTRL.LevelClear();
			}
		}
	}
	
	public Transform GetContainer1Position()
	{
		return closedContainerPos[0];
	}
	public Transform GetContainer2Position()
	{
		return closedContainerPos[1];
	}
	public Transform GetContainer3Position()
	{
		return closedContainerPos[2];
	}
	public Transform GetContainer4Position()
	{
		return closedContainerPos[3];
	}

	void OnGUI ()
	{
		// The fade is not drawn while Pause.p is set.
		if(blackout && !Pause.p)
		{
			// The alpha of GUI.color tints the drawn texture, so val sets its opacity.
			GUI.color = new Color(1.0f, 1.0f, 1.0f, val);
			GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), blackT);
		}	
	}
}
