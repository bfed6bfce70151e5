/*
 * Shows a help panel at level start and freezes play until the player dismisses it. Start picks
 * the player object and panel from HTC_LevelControl.currentState. If the "NoHelp" pref is 0, it
 * disables the player's control components, the Pause script and camera following, shows the panel
 * and sets timeScale to 0. Otherwise it enables all of these at once and starts the timer. OnGUI
 * draws two buttons only while show is true; each undoes the freeze, and the second also stores
 * "NoHelp" as 1 so later loads skip the panel.
 */
using UnityEngine;

public class HTC_Help : MonoBehaviour
{
	/// <summary>
	/// Indexed by state minus one: state 1 uses slot 0, state 2 uses slot 1, and any other state
	/// uses slot 2, so players and panels must be filled as matching pairs.
	/// </summary>
	public GameObject[] players = new GameObject[3];
	public GameObject[] panels = new GameObject[3];
	public GameObject plane;
	public GUIStyle button;
	/// <summary>
	/// Gates the buttons in OnGUI; Start sets it on both branches, so the initial value is always
	/// overwritten.
	/// </summary>
	bool show = true;
	GameObject player, canvas;

	void Start ()
	{

		if(HTC_LevelControl.currentState == 1)
		{
			player = players[0];
			canvas = panels[0];
		}
		else if(HTC_LevelControl.currentState == 2)
		{
			player = players[1];
			canvas = panels[1];
		}
		else
		{
			player = players[2];
			canvas = panels[2];
		}

		// GetInt returns 0 for a missing key, so the panel appears on every load until "Do Not
		// Show Again" stores 1.
		if(PlayerPrefs.GetInt("NoHelp") == 0)
		{	
			// Each component is checked before use because the chosen player object differs by
			// state and may lack some of these scripts.
			if(player.GetComponent<RadarSystem>())
				player.GetComponent<RadarSystem>().enabled = false;
			if(player.GetComponent<HeliController>())
				player.GetComponent<HeliController>().enabled = false;
			if(player.GetComponent<DamageManager>())
				player.GetComponent<DamageManager>().enabled = false;
			if(player.GetComponent<CanControlScript>())
				player.GetComponent<CanControlScript>().enabled = false;
			if(player.GetComponent<CraneControls>())
				player.GetComponent<CraneControls>().enabled = false;
			plane.GetComponent<Pause>().enabled = false;
			SmoothFollowBB.show = false;
			CraneCameraScript.show = false;
			if(!canvas.activeInHierarchy)
				canvas.SetActive(true);
			// A timeScale of 0 halts time-scaled updates while the panel is open; both buttons
			// restore it to 1.
			Time.timeScale = 0.0f;
			show = true;
		}
		else
		{
			if(player.GetComponent<RadarSystem>())
				player.GetComponent<RadarSystem>().enabled = true;
			if(player.GetComponent<HeliController>())
				player.GetComponent<HeliController>().enabled = true;
			if(player.GetComponent<DamageManager>())
				player.GetComponent<DamageManager>().enabled = true;
			if(player.GetComponent<CanControlScript>())
				player.GetComponent<CanControlScript>().enabled = true;
			if(player.GetComponent<CraneControls>())
				player.GetComponent<CraneControls>().enabled = true;
			plane.GetComponent<Pause>().enabled = true;
			HTC_Timer.startTimer = true;
			SmoothFollowBB.show = true;
			CraneCameraScript.show = true;
			FireScript.started = true;
			if(canvas.activeInHierarchy)
				canvas.SetActive(false);
			Time.timeScale = 1.0f;
			show = false;
		}

		// Font size is 3% of screen width in integer math, e.g. 1280 * 30 / 1000 = 38.
		button.fontSize = Screen.width * 30/1000;
	}
	void Update ()
	{
	}

	void OnGUI()
	{
		if(!show)
			return;

		// Both buttons sit in a strip at 85% of screen height and are each 35% wide, starting at
		// 10% and 55% of the width.
		if(GUI.Button(new Rect(Screen.width * 0.1f,Screen.height*0.85f,Screen.width*0.35f,Screen.height*0.075f), "Close", button))
		{
			if(player.GetComponent<RadarSystem>())
				player.GetComponent<RadarSystem>().enabled = true;
			if(player.GetComponent<HeliController>())
				player.GetComponent<HeliController>().enabled = true;
			if(player.GetComponent<DamageManager>())
				player.GetComponent<DamageManager>().enabled = true;
			if(player.GetComponent<CanControlScript>())
				player.GetComponent<CanControlScript>().enabled = true;
			if(player.GetComponent<CraneControls>())
				player.GetComponent<CraneControls>().enabled = true;
			plane.GetComponent<Pause>().enabled = true;
			HTC_Timer.startTimer = true;
			SmoothFollowBB.show = true;
			CraneCameraScript.show = true;
			if(canvas.activeInHierarchy)
				canvas.SetActive(false);
			Time.timeScale = 1.0f;
			show = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.55f,Screen.height*0.85f,Screen.width * 0.35f,Screen.height*0.075f), "Do Not Show Again", button))
		{
			// Persisted so that Start takes the else branch on later loads.
			PlayerPrefs.SetInt("NoHelp", 1);
			if(player.GetComponent<RadarSystem>())
				player.GetComponent<RadarSystem>().enabled = true;
			if(player.GetComponent<HeliController>())
				player.GetComponent<HeliController>().enabled = true;
			if(player.GetComponent<DamageManager>())
				player.GetComponent<DamageManager>().enabled = true;
			if(player.GetComponent<CanControlScript>())
				player.GetComponent<CanControlScript>().enabled = true;
			if(player.GetComponent<CraneControls>())
				player.GetComponent<CraneControls>().enabled = true;
			plane.GetComponent<Pause>().enabled = true;
			plane.GetComponent<HTC_Timer>().enabled = true;
			HTC_Timer.startTimer = true;
			SmoothFollowBB.show = true;
			CraneCameraScript.show = true;
			if(canvas.activeInHierarchy)
				canvas.SetActive(false);
			Time.timeScale = 1.0f;
			show = false;
		}
	}
}
