/*
 * Drives the level flow from the static flags levelClear, gameOver and pause, which are shared
 * with other scripts. Start resets those flags, scales fonts to the screen and applies the Sound
 * preference. Update reacts once to each end state by writing preference markers, unlocking the
 * next level and playing end music, and it shows or hides the pause button and handles pause
 * input. OnGUI draws the pause, failed and completed overlays. Every overlay button restores
 * normal time settings before it loads a scene.
 */
using UnityEngine;

public class GamePlayScript : MonoBehaviour {
	
	public  int 		animalsToKill;
	public  GUIStyle 	button;
	public  GUIStyle 	textStyle;
	public  GUITexture 	pauseButtonT;
	public  static int 	targetNumber;
	public  static bool levelClear, gameOver, pause;
	public  Texture2D 	blackBG;
	public  AudioClip 	runActiveFX, levelClearFX, gameOverFX;
	
	private float		initialMaxDeltaTime;
	private bool 		endMusic, runActivated, unlocked, levelClearAD, gameOverAD;
	// Use this for initialization
	void Start () {
		// Saved so that resuming can rebuild maximumDeltaTime as timeScale times this value, which
		// equals the original at timeScale 1.
		initialMaxDeltaTime = Time.maximumDeltaTime; 
		if(GoogleAnalyticsV3.instance){
			GoogleAnalyticsV3.instance.LogScreen(Application.loadedLevelName);
		}
		unlocked = false;
		targetNumber = animalsToKill;
		levelClear = false;
		gameOver = false;
		pause = false;
		endMusic=false;
		runActivated=false;
		gameOverAD = false;
		levelClearAD = false;
		// Font sizes scale with width using integer math. A 1280-pixel width gives 44 and 128.
		button.fontSize = Screen.width*35/1000;
		textStyle.fontSize = Screen.width*100/1000;
		// Only "FALSE" mutes. Any other value, including an unset preference, plays at full
		// volume.
		if(PlayerPrefs.GetString("Sound")=="FALSE"){
			AudioListener.volume=0;
		}else{
			AudioListener.volume=1;
		}
	}
	
	/// <summary>
	/// Switches the music to runActiveFX on the first call only, and later calls do nothing.
	/// </summary>
	public void ActivateRun(){
		if(!runActivated){
			runActivated=true;
			audio.Stop();
			audio.clip=runActiveFX;
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The AD flags ensure each preference marker is written once per scene load.
		if(levelClear && !levelClearAD){
			levelClearAD = true;
			PlayerPrefs.SetInt("LevelClear", 1);
		}
		if(gameOver && !gameOverAD){
			gameOverAD = true;
			PlayerPrefs.SetInt("GameOver", 1);
		}
		if(levelClear && unlocked == false){
			unlocked = true;
			UnlockLevel();
		}
		// endMusic makes the stop and stinger happen once. If both flags are set, the level-clear
		// sound wins.
		if(gameOver || levelClear){
			if(endMusic==false){
				audio.Stop();
				endMusic=true;
				if(levelClear){
					audio.PlayOneShot(levelClearFX);
				}else{
					audio.PlayOneShot(gameOverFX);
				}
			}
		}
		// The pause button is hidden while any overlay is up or while Gun.allowShoot is false.
		if(levelClear || gameOver || pause || !Gun.allowShoot){
			if(pauseButtonT.gameObject.activeInHierarchy)
			pauseButtonT.gameObject.SetActive(false);
		}else{
			if(!pauseButtonT.gameObject.activeInHierarchy)
			pauseButtonT.gameObject.SetActive(true);
			foreach(Touch touch in Input.touches){
				// HitTest takes screen coordinates directly, so unlike the GUI rects no y flip is
				// needed.
				if(touch.phase == TouchPhase.Began && pauseButtonT.HitTest(touch.position)){
					pause = true;
					PlayerPrefs.SetInt("Pause", 1);
					AudioListener.volume=0;
					// Time scale 0 freezes physics and scaled time, but OnGUI keeps running, so
					// the overlay buttons still respond.
					Time.timeScale = 0.0f;
				}
			}
			// The P key pauses like a tap but does not write the Pause preference.
			if(Input.GetKeyUp(KeyCode.P)){
				pause = true;
				AudioListener.volume=0;
				Time.timeScale = 0.0f;
			}
		}
	}
	
	void UnlockLevel(){
		// For Level_1 through Level_9, this sets UnlockedLevel for i+1 to TRUE only when it is
		// still empty. For example, Level_3 unlocks UnlockedLevel4.
		for(int i = 1; i < 10; i++){		//Break in 1-9 for when you arrive at the final level
			if(Application.loadedLevelName == "Level_" + i){
				if(PlayerPrefs.GetString("UnlockedLevel" + (i+1)) == string.Empty){
					PlayerPrefs.SetString("UnlockedLevel" + (i+1), "TRUE");
				}
			}
		}
		
		// Level_10 has no next level to unlock, so it records GameCompleted instead.
		if(Application.loadedLevelName == "Level_10" && PlayerPrefs.GetString("GameCompleted")==string.Empty){
			PlayerPrefs.SetString("GameCompleted", "TRUE");
		}
	}
	
	void OnGUI(){
		if(pause){
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blackBG);
			GUI.Label( new Rect (Screen.width*0.19f, Screen.height*0.2f, Screen.width*0.6f, Screen.height*0.3f), "GAME PAUSED", textStyle);
			// Each button sets timeScale back to 1, fixedDeltaTime to 0.02 and maximumDeltaTime to
			// the saved value, so physics stepping matches the normal state.
			if(GUI.Button (new Rect (Screen.width*0.18f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f), "RESUME", button)){//resume button
				Time.timeScale = 1.0f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				// Volume comes back only when sound is not disabled, since pausing muted it.
				if(PlayerPrefs.GetString("Sound")!="FALSE"){
					AudioListener.volume=1;
				}
				pause=false;
			}

			if(GUI.Button( new Rect (Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f), "RESTART", button)){//restart button
				Time.timeScale = 1.0f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				if(PlayerPrefs.GetString("Sound")!="FALSE"){
					AudioListener.volume=1;
				}
				pause=false;
				// Loads the scene whose build index is one below the current one.
				Application.LoadLevel(Application.loadedLevel - 1);
			}

			if(GUI.Button( new Rect (Screen.width*0.62f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f), "MENU", button)){//MENU button
				Time.timeScale = 1.0f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				if(PlayerPrefs.GetString("Sound")!="FALSE"){
					AudioListener.volume=1;
				}
				pause=false;
				Application.LoadLevel("MainMenu");
			}
		}
		if(gameOver){
			// Time is forced to 0 on every GUI pass while this overlay shows.
			Time.timeScale = 0.0f;
			if(audio.isPlaying){
				audio.Stop();

			}
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blackBG);
			GUI.Label( new Rect (Screen.width*0.205f, Screen.height*0.15f, Screen.width*0.6f, Screen.height*0.3f), "FAILED", textStyle);
			if(GUI.Button( new Rect (Screen.width*0.28f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f), "RESTART", button)){
				Time.timeScale = 1.0f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				gameOver=false;
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			if(GUI.Button( new Rect (Screen.width*0.53f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f), "MENU", button)){
				Time.timeScale = 1.0f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				gameOver=false;
				Application.LoadLevel("MainMenu");
			}
		}
		if(levelClear){
			Time.timeScale = 0.0f;
			if(audio.isPlaying){
				audio.Stop();
			}
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blackBG);
			GUI.Label( new Rect (Screen.width*0.2f, Screen.height*0.25f, Screen.width*0.6f, Screen.height*0.3f), "HUNT COMPLETED", textStyle);
			if(Application.loadedLevelName != "Level_10"){
				// The U key also advances. The objective stored here belongs to the next level,
				// chosen by the current level name. Level_10 shows no NEXT button.
				if(GUI.Button( new Rect (Screen.width*0.18f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f), "NEXT", button) || Input.GetKeyUp(KeyCode.U)){
					if(Application.loadedLevelName == "Level_1"){
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN THE RARE BROWN DEER");
					}else if(Application.loadedLevelName == "Level_2"){
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN THE BLACK BUCK");
					}else if(Application.loadedLevelName == "Level_3"){
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN A DEER WITH A TORSO SHOT");
					}else if(Application.loadedLevelName == "Level_4"){
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN 10 DEER WITHIN 90 SECONDS");
					}else if(Application.loadedLevelName == "Level_5"){
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN ANY TWO NORDIC DEER");
					}else if(Application.loadedLevelName == "Level_6"){
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN THE TWO BLACK BUCKS");
					}else if(Application.loadedLevelName == "Level_7"){
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN TWO NORDIC DEER WITH TORSO SHOTS");
					}else if(Application.loadedLevelName == "Level_8"){
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN TWO NORDIC DEER WITH SKULL SHOTS");
					}else if(Application.loadedLevelName == "Level_9"){
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN 5 DEER WITH SKULL SHOTS WITHIN 150 SECONDS");
					}
					Time.timeScale = 1.0f;
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
					Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
					levelClear=false;
					// Loads the next build index.
					Application.LoadLevel(Application.loadedLevel + 1);
				}
			}
			if(GUI.Button( new Rect (Screen.width*0.4f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f), "RESTART", button)){
				Time.timeScale = 1.0f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				levelClear=false;
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			if(GUI.Button( new Rect (Screen.width*0.62f, Screen.height*0.8f, Screen.width*0.2f, Screen.height*0.08f), "MENU", button)){
				Time.timeScale = 1.0f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				levelClear=false;
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
