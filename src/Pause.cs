using UnityEngine;

/// <summary>
/// The PAUSE button and the paused, failed and complete screens of a cargo level. p is set while
/// one of the screens shows.
/// </summary>
public class Pause : MonoBehaviour
{
	public static bool p;
	/// <summary>
	/// Set by HTC_LevelScript when the goal is met, so the fade to the complete screen can't be
	/// paused.
	/// </summary>
	public static bool missionCompleting;
	public GUIStyle button, heading;
	public Texture2D blackT;
	string title;
	bool canResume, canGoOn;

	void Start ()
	{
		p = false;
		missionCompleting = false;
		button.fontSize = (Screen.width * 40)/1000;
		heading.fontSize = (Screen.width * 60)/1000;
	}

	void OnGUI ()
	{
		if(!p)
		{
			if(!missionCompleting && GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.02f,Screen.width*0.12f,Screen.height*0.08f),"PAUSE",button))
			{
				Show("GAME PAUSED", true, false);
				Time.timeScale = 0;
				AudioListener.volume = 0;
			}
			return;
		}

		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackT);
		GUI.Label(new Rect(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.3f),title,heading);

		// RESUME and NEXT share the first place; no screen shows both.
		if(canResume && GUI.Button(new Rect(Screen.width*0.07f,Screen.height*0.8f,Screen.width*0.25f,Screen.height*0.08f),"RESUME",button))
		{
			Play();
			p = false;
		}
		if(canGoOn && GUI.Button(new Rect(Screen.width*0.07f,Screen.height*0.8f,Screen.width*0.25f,Screen.height*0.08f),"NEXT",button))
		{
			PlayerPrefs.SetInt("LoadedLevel",PlayerPrefs.GetInt("LoadedLevel")+1);
			Restart();
		}
		if(GUI.Button(new Rect(Screen.width*0.375f,Screen.height*0.8f,Screen.width*0.25f,Screen.height*0.08f),"RESTART",button))
		{
			Restart();
		}
		if(GUI.Button(new Rect(Screen.width*0.68f,Screen.height*0.8f,Screen.width*0.25f,Screen.height*0.08f),"MENU",button))
		{
			Play();
			Application.LoadLevel("MainMenu");
		}
	}

	void Show (string screen, bool resume, bool goOn)
	{
		p = true;
		title = screen;
		canResume = resume;
		canGoOn = goOn;
	}

	// Time runs again, and the sound comes back only if the stored setting allows it.
	void Play ()
	{
		Time.timeScale = 1;
		AudioListener.volume = PlayerPrefs.GetString("Sound") == "FALSE" ? 0 : 1;
	}

	// The scene before the level is its loading screen, which shows the goals and loads it again;
	// stage 0 makes level 8 start over in its heli stage, as START does.
	void Restart ()
	{
		Play();
		HTC_LevelControl.currentState = 0;
		Application.LoadLevel(Application.loadedLevel - 1);
	}

	public void GameOver ()
	{
		Show("MISSION FAILED", false, false);
	}

	public void Missioncomplete ()
	{
		int level = PlayerPrefs.GetInt("LoadedLevel");
		Show("MISSION COMPLETE", false, level < 8);
		if(level >= 1 && level <= 7)
			PlayerPrefs.SetString("UnlockedLevel" + (level + 1), "TRUE");
		if(PlayerPrefs.GetInt("NeverShowRate") != 1)
			PlayerPrefs.SetString("RateUs", "TRUE");
	}
}
