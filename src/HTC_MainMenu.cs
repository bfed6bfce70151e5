/*
 * Drives the main menu with Unity's immediate-mode GUI. Start restores the sound and help settings
 * from PlayerPrefs, scales fonts to the screen width and decides whether the rate prompt appears.
 * After that, OnGUI redraws everything on every call from a set of boolean screen flags. The flags
 * work as a small state machine: with none set the root menu shows, play shows the mode list, and
 * campaign, crane, heli or truck each show a level grid. Picking a level stores its number under
 * LoadedLevel and reveals START, which loads the next scene by build index.
 */
using UnityEngine;

public class HTC_MainMenu : MonoBehaviour
{

	/// <summary>
	/// screenBG fills the whole screen behind every menu, and messageBG is drawn over it only while
	/// the rate prompt is open.
	/// </summary>
	public Texture2D screenBG, messageBG;
	public GUIStyle playButton, levelButton, levelLocked, soundStyle, helpONStyle, helpOFFStyle, helpText, messageButton, heading;
	public AudioClip clickFX, backFX;
	/// <summary>
	/// Screen flags read by OnGUI. The buttons here set at most one of play, campaign,
	/// truckMission, heliMissions and craneMissions at a time, and each sub-screen's BACK clears
	/// its own flag and sets play again.
	/// </summary>
	private bool play, sound, showStart, help, rateUs, campaign, truckMission, heliMissions, craneMissions;
	private int loadLevel;

	// Use this for initialization
	void Start () {

		// Analytics logging is skipped when no analytics instance exists in the scene.
		if (GoogleAnalyticsV3.instance)
		{
			GoogleAnalyticsV3.instance.LogScreen("MainMenu");
		}

		campaign = false;
		truckMission = false;
		heliMissions = false;
		craneMissions = false;

		play = false;
		showStart = false;

		// The prompt shows only when RateUs holds exactly TRUE. The key is reset to FALSE at once,
		// so one request produces one prompt rather than one on every visit to the menu.
		if(PlayerPrefs.GetString("RateUs")!="TRUE")
		{
			rateUs = false;
		}
		else
		{
			rateUs = true;
			PlayerPrefs.SetString("RateUs","FALSE");
		}

		loadLevel = 1;

		// Font sizes scale with screen width using integer arithmetic, so fractions are dropped:
		// on a 1280-pixel-wide screen the play button gets 1280*40/1000 = 51 rather than 51.2.
		playButton.fontSize = (Screen.width * 40)/1000;
		heading.fontSize= (Screen.width * 60)/1000;
		messageButton.fontSize= (Screen.width * 35)/1000;
		soundStyle.fontSize = (Screen.width * 45)/1000;
		helpONStyle.fontSize = (Screen.width * 45)/1000;
		helpOFFStyle.fontSize = (Screen.width * 45)/1000;
		helpText.fontSize = (Screen.width * 35)/1000;
		levelButton.fontSize = (Screen.width * 75)/1000;
		levelLocked.fontSize = (Screen.width * 75)/1000;


		// Only the exact string FALSE mutes. A missing key or any other value leaves sound on, so
		// a first run starts at full volume. AudioListener.volume is global and affects every
		// source in the scene.
		if(PlayerPrefs.GetString("Sound") == "FALSE")
		{
			sound = false;
			AudioListener.volume = 0f;

		}
		else
		{
			sound = true;
			AudioListener.volume = 1f;
		}

		// The preference stores the inverse of help: NoHelp 1 means help is off. Anything else,
		// including an unset key that reads as 0, means help is on.
		if(PlayerPrefs.GetInt("NoHelp") == 1)
		{
			help = false;
		}
		else
		{
			help = true;
		}



	}//start
	
	// Update is called once per frame
	void Update () {

	}//update

	/// <summary>
	/// Unity calls this for each GUI event, possibly several times per frame, so every control is
	/// redrawn and re-tested on each call. A click takes effect in the call where GUI.Button
	/// returns true, and the flags it changes decide what the next call draws.
	/// </summary>
	void OnGUI()
	{
		// The background is drawn first so every later control sits on top of it.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),screenBG);

		// The root menu exists only when no sub-screen flag and no rate prompt is set. While the
		// prompt is up, the root buttons are not created at all, so they cannot be clicked through
		// it.
		if(!play && !rateUs && !campaign && !heliMissions && !craneMissions && !truckMission)
		{

			// Escape quits only from the root menu; the sub-screens do not check it here.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}

			// Setting play is enough: on the next call the outer condition fails and the mode list
			// is drawn instead.
			if(GUI.Button(new Rect(Screen.width*0.075f,Screen.height*0.35f,Screen.width*0.4f,Screen.height*0.1f),"PLAY",playButton))
			{
				play = true;
				this.GetComponent<AudioSource>().PlayOneShot(clickFX);
			}

			
			if(GUI.Button(new Rect(Screen.width*0.075f,Screen.height*0.55f,Screen.width*0.4f,Screen.height*0.1f),"MORE APPS",playButton))
			{
				this.GetComponent<AudioSource>().PlayOneShot(clickFX);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en");
				
			}
			
			if(sound)
			{
				// The height is based on Screen.width so the toggle keeps the same shape at any
				// aspect ratio. Muting writes FALSE, the only value Start treats as muted.
				if(GUI.Button(new Rect(Screen.width*0.025f,Screen.height*0.9f,Screen.width*0.05f,Screen.width*0.055f),"2",soundStyle))
				{
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
					AudioListener.volume = 0f;
					sound = false;
					PlayerPrefs.SetString("Sound","FALSE");
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width*0.025f,Screen.height*0.9f,Screen.width*0.05f,Screen.width*0.055f),"0",soundStyle))
				{
					sound = true;
					PlayerPrefs.SetString("Sound","TRUE");
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
					AudioListener.volume = 1f;
				}
			}


			GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.025f,Screen.width*0.1f,Screen.width*0.05f),"HELP",helpText);



			if(help)
			{
				// Turning help off writes NoHelp 1, the value Start reads as help disabled.
				if(GUI.Button(new Rect(Screen.width*0.025f,Screen.height*0.025f,Screen.width*0.065f,Screen.width*0.05f),"ON",helpONStyle))
				{
					help = false;
					PlayerPrefs.SetInt("NoHelp",1);
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width*0.025f,Screen.height*0.025f,Screen.width*0.065f,Screen.width*0.05f),"OFF",helpOFFStyle))
				{
					help = true;
					PlayerPrefs.SetInt("NoHelp",0);
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
				}
			}
		}
		else
		{

			if(play)
			{
		
				// The mode buttons form an else-if chain, so once one returns true the buttons
				// below it are not drawn in that call. Each choice clears play, so the next call
				// draws that mode's level grid.
				if(GUI.Button(new Rect(Screen.width*0.075f,Screen.height*0.1f,Screen.width*0.4f,Screen.height*0.1f),"CAMPAIGN",playButton))
				{
					campaign = true;
					play = false;
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
				}
				else if(GUI.Button(new Rect(Screen.width*0.075f,Screen.height*0.25f,Screen.width*0.4f,Screen.height*0.1f),"CRANE MISSIONS",playButton))
				{
					craneMissions = true;
					play = false;
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
				}
				else if(GUI.Button(new Rect(Screen.width*0.075f,Screen.height*0.4f,Screen.width*0.4f,Screen.height*0.1f),"HELI MISSIONS",playButton))
				{	
					heliMissions = true;
					play = false;
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
				}
				else if(GUI.Button(new Rect(Screen.width*0.075f,Screen.height*0.55f,Screen.width*0.4f,Screen.height*0.1f),"TRUCK MISSIONS",playButton))
				{	
					truckMission = true;
					play = false;
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
				}
				
				
				// BACK's x is negative, so the button starts past the left edge and only part of
				// it shows. Every sub-screen's BACK uses this same rect.
				if(GUI.Button(new Rect(-Screen.width*0.05f,Screen.height*0.7f,Screen.width*0.4f,Screen.height*0.1f),"BACK",playButton))
				{
					play = false;
					this.GetComponent<AudioSource>().PlayOneShot(backFX);
				}
			}
			else if(campaign)
			{
				

				// Level tiles use Screen.width for both width and height, so they stay square at
				// any aspect ratio. Campaign level 1 is never locked.
				if(GUI.Button(new Rect(Screen.width*0.2f,Screen.height*0.3f,Screen.width*0.1f,Screen.width*0.1f),"1",levelButton))
				{
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
					// START loads the same next scene for every level, so the chosen level travels
					// only through this preference.
					PlayerPrefs.SetInt("LoadedLevel",1);
					showStart=true;
				}

				// Each later level needs UnlockedLevelN to equal TRUE exactly. Otherwise a label
				// in levelLocked style takes its slot and cannot be clicked.
				if(PlayerPrefs.GetString("UnlockedLevel2")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.325f,Screen.height*0.3f,Screen.width*0.1f,Screen.width*0.1f),"2",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",2);
						showStart=true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.325f,Screen.height*0.3f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel3")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.3f,Screen.width*0.1f,Screen.width*0.1f),"3",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",3);
						showStart=true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.45f,Screen.height*0.3f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel4")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.575f,Screen.height*0.3f,Screen.width*0.1f,Screen.width*0.1f),"4",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",4);
						showStart = true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.575f,Screen.height*0.3f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel5")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.3f,Screen.width*0.1f,Screen.width*0.1f),"5",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",5);
						showStart=true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.7f,Screen.height*0.3f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel6")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.2f,Screen.height*0.5f,Screen.width*0.1f,Screen.width*0.1f),"6",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",6);
						showStart=true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.2f,Screen.height*0.5f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel7")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.325f,Screen.height*0.5f,Screen.width*0.1f,Screen.width*0.1f),"7",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",7);
						showStart=true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.325f,Screen.height*0.5f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel8")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.5f,Screen.width*0.1f,Screen.width*0.1f),"8",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",8);
						showStart = true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.45f,Screen.height*0.5f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				
				
				// Clearing showStart here stops a START from an earlier pick from appearing on the
				// mode list.
				if(GUI.Button(new Rect(-Screen.width*0.05f,Screen.height*0.7f,Screen.width*0.4f,Screen.height*0.1f),"BACK",playButton))
				{
					play = true;
					campaign = false;
					showStart =false;
					this.GetComponent<AudioSource>().PlayOneShot(backFX);
				}
			}//campaign
			else if(craneMissions)
			{

				
				// Crane missions reuse campaign levels 3, 5 and 7 as local numbers 1 to 3 and
				// share their unlock keys. Unlocking a level therefore opens it in both lists.
				if(PlayerPrefs.GetString("UnlockedLevel3")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"1",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",3);
						showStart=true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel5")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"2",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",5);
						showStart = true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.45f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel7")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"3",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",7);
						showStart=true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.6f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				
				
				if(GUI.Button(new Rect(-Screen.width*0.05f,Screen.height*0.7f,Screen.width*0.4f,Screen.height*0.1f),"BACK",playButton))
				{
					play = true;
					craneMissions = false;
					showStart =false;
					this.GetComponent<AudioSource>().PlayOneShot(backFX);
				}
			}//crane missions
			else if(heliMissions)
			{

				
				// Heli missions map local 1 to 3 onto campaign levels 2, 4 and 6 in the same way.
				if(PlayerPrefs.GetString("UnlockedLevel2")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"1",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",2);
						showStart=true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel4")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"2",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",4);
						showStart = true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.45f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				if(PlayerPrefs.GetString("UnlockedLevel6")=="TRUE")
				{
					if(GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"3",levelButton))
					{
						this.GetComponent<AudioSource>().PlayOneShot(clickFX);
						PlayerPrefs.SetInt("LoadedLevel",6);
						showStart=true;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.6f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"n",levelLocked);
				}
				
				
				
				if(GUI.Button(new Rect(-Screen.width*0.05f,Screen.height*0.7f,Screen.width*0.4f,Screen.height*0.1f),"BACK",playButton))
				{
					play = true;
					heliMissions = false;
					showStart =false;
					this.GetComponent<AudioSource>().PlayOneShot(backFX);
				}
			}//heli missions
			else if(truckMission)
			{

				
				
				// The single truck mission is campaign level 1 and, like it, is never locked.
				if(GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.43f,Screen.width*0.1f,Screen.width*0.1f),"1",levelButton))
				{
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
					PlayerPrefs.SetInt("LoadedLevel",1);
					showStart=true;
				}

				if(GUI.Button(new Rect(-Screen.width*0.05f,Screen.height*0.7f,Screen.width*0.4f,Screen.height*0.1f),"BACK",playButton))
				{
					play = true;
					truckMission = false;
					showStart =false;
					this.GetComponent<AudioSource>().PlayOneShot(backFX);
				}
			}//truck missions




			// START appears once any level has been picked and stays while that sub-screen is
			// open. Picking another level only overwrites LoadedLevel.
			if(showStart)
			{
				if(GUI.Button(new Rect(Screen.width*0.65f,Screen.height*0.7f,Screen.width*0.4f,Screen.height*0.1f),"START",playButton))
				{
					this.GetComponent<AudioSource>().PlayOneShot(clickFX);
					// The lookup runs only on click and expects a scene object named
					// AdCallerObject carrying AdCallerScript. The banner is removed before the
					// scene changes.
					GameObject.Find("AdCallerObject").GetComponent<AdCallerScript>().destroyBanner();
					// This static state is reset to 0 before loading. HTC_Timer later reads it to
					// choose its objective text, where 0 falls to the container-to-ship text.
					HTC_LevelControl.currentState = 0;
					// The next scene is taken by build order: the current scene's index plus one.
					Application.LoadLevel(Application.loadedLevel+1);
				}
			}



		}

		// Drawn after everything else so it covers the menu. rateUs is set only in Start, before
		// any screen flag, so the prompt sits over an otherwise empty background.
		if(rateUs)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),messageBG);
			GUI.Label(new Rect(Screen.width*0.245f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),"RATE US",heading);

			if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.325f,Screen.width*0.4f,Screen.height*0.1f),"RATE NOW",messageButton))
			{
				this.GetComponent<AudioSource>().PlayOneShot(clickFX);
				rateUs = false;
				// The flag is cleared before the store page opens, so the prompt is gone when the
				// player returns.
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.helicopter.crane.truck.transporter&hl=en");
			}

			
			if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.475f,Screen.width*0.4f,Screen.height*0.1f),"CLOSE",messageButton))
			{
				this.GetComponent<AudioSource>().PlayOneShot(clickFX);

				rateUs = false;
			}

			
			// All three buttons close the prompt; this one also stores NeverShowRate as 1.
			if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.625f,Screen.width*0.4f,Screen.height*0.1f),"DO NOT SHOW AGAIN",messageButton))
			{
				this.GetComponent<AudioSource>().PlayOneShot(clickFX);
				
				rateUs = false;

				PlayerPrefs.SetInt("NeverShowRate",1);

			}

		}

	}

}//main
