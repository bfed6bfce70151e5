/*
 * Runs the level countdown and the objective hint. Update lowers the shared static timer while
 * startTimer is set and the game is not paused, and ends the game once it reaches zero. OnGUI
 * draws the whole seconds left. The objective text is chosen in Start from
 * HTC_LevelControl.currentState and shows from 1.5 to 10 seconds into the level.
 */
using UnityEngine;

public class HTC_Timer : MonoBehaviour {

	private Pause pause;

	public GameObject objectiveText;

	private float textTimer;

	public GUIStyle timerStyle,countStyle;

	public static float timer;

	public static bool startTimer;


	// Use this for initialization
	void Start () {

		countStyle.fontSize = (Screen.width * 40) / 1000;

		startTimer = false;

		textTimer = 0;

		timerStyle.fontSize = (Screen.width * 65)/1000;

		objectiveText.SetActive(false);

		if(HTC_LevelControl.currentState == 2)
		{
			objectiveText.GetComponent<UnityEngine.UI.Text>().text = "Use Heli's Magnet to pick up the Shipping Container. Take it and drop it in its destination zone";
		}
		else if(HTC_LevelControl.currentState == 1)
		{
			objectiveText.GetComponent<UnityEngine.UI.Text>().text = "Take the Truck and park it inside the shipping container";
		}
		else
		{
			objectiveText.GetComponent<UnityEngine.UI.Text>().text = "Pick up the shipping containers and drop them onto the ship in their destination zone";
		}
	
	}//start

	void Awake()
	{
		// Awake caches the Pause component so Update can call GameOver when time runs out.
		pause = this.gameObject.GetComponent<Pause>();
	}//awake
	
	// Update is called once per frame
	void Update () {


		if(startTimer && !Pause.p)
		{
			timer-=Time.deltaTime;
		}

		if(timer<=0 && !Pause.p)
		{
			startTimer = false;
			 // Setting timeScale to 0 makes Time.deltaTime 0, which also stops textTimer from
			 // advancing.
			 Time.timeScale = 0;
			pause.GameOver();
		}



		textTimer+=Time.deltaTime;

		if(textTimer>=1.5f && textTimer<10 && objectiveText.activeInHierarchy==false)
		{
			objectiveText.SetActive(true);
		}
		else if(textTimer>=10 && objectiveText.activeInHierarchy==true)
		{
			objectiveText.SetActive(false);
		}
	}//update

	void OnGUI()
	{

		if(startTimer && !Pause.p)
		{
			if(HTC_LevelControl.currentState!=1)
			{
				GUI.Label(new Rect(Screen.width*0.5f,Screen.height*0,Screen.width*0.3f,Screen.width*0.15f),"Remaining: "+DummyTruckScript.count,countStyle);
			}
			// FloorToInt drops the fraction, so 12.7 seconds left shows as 12.
			GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0,Screen.width*0.3f,Screen.width*0.15f),""+Mathf.FloorToInt(timer),timerStyle);
		}
	}//gui

}//main
