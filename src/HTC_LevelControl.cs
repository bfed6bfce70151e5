/*
 * Builds the scene for one of three phases held in the static currentState: 1 activates the truck,
 * 2 the helicopter with an idle crane and containers to carry, and 3 the crane with containers
 * moved to HTC_LevelScript's closed positions. HTC_LevelScript.Awake sets currentState, and its
 * Start calls ChangeState, which relies on Awake here having already cached pause and levelScript.
 * The number of containers shown depends on the "LoadedLevel" pref.
 */
using UnityEngine;

public class HTC_LevelControl : MonoBehaviour
{
	public GameObject heli;
	public GameObject heliCam;
	public GameObject truckParent;
	public GameObject truckCam;
	public GameObject crane;
	public GameObject craneCam;
	public GameObject openedContainer;
	public GameObject[] container = new GameObject[4];
	public GameObject[] containerPoint = new GameObject[4];
	public GameObject shipGlow;
	public GameObject bgBars;
	public Transform truck;
	public Transform trailer;

	Pause pause;
	HTC_LevelScript levelScript;

	/// <summary>
	/// Static, so it keeps its value across a scene reload; level 8 relies on this to move from
	/// phase 2 to phase 3.
	/// </summary>
	public static int currentState;

	void Start ()
	{
		// Background bars appear in every phase except the crane phase.
		if(currentState != 3)
			bgBars.SetActive(true);
	}
	
	void Awake()
	{
		pause = gameObject.GetComponent<Pause>();
		levelScript = gameObject.GetComponent<HTC_LevelScript>();
	}
	void Update ()
	{
	}

	public void LevelClear ()
	{
		pause.Missioncomplete();
	}
	public void ChangeState()
	{
		switch(currentState)
		{
			case 1:
				GotoState1();
				break;
			case 2:
				GotoState2();
				break;
			case 3:
				GotoState3();
				break;
			default:
				break;
				
		}
	}

	public void GotoState1()
	{
		truckParent.SetActive(true);
		truckCam.SetActive(true);
		// Clearing the parents lets the truck and trailer move independently of truckParent.
		truck.parent = null;
		trailer.parent = null;
		openedContainer.SetActive(true);
	}

	public void GotoState2()	//DRIVE HELI
	{
		heli.SetActive(true);
		heliCam.SetActive(true);
		crane.SetActive(true);
		// In this phase the crane is present in the scene but its controls stay off.
		crane.GetComponentInChildren<CraneControls>().enabled = false;

		container[0].SetActive(true);
		containerPoint[0].SetActive(true);

		// Levels 4 and 5 pass the first check, 6 and 7 pass the first two, and 8 passes all three;
		// e.g. level 6 activates containers 0 to 2.
		if(PlayerPrefs.GetInt("LoadedLevel") > 3)
		{
			container[1].SetActive(true);
			containerPoint[1].SetActive(true);
		}
		if(PlayerPrefs.GetInt("LoadedLevel") > 5)
		{
			container[2].SetActive(true);
			containerPoint[2].SetActive(true);
		}
		if(PlayerPrefs.GetInt("LoadedLevel") == 8)
		{
			container[3].SetActive(true);
			containerPoint[3].SetActive(true);
		}
	}

	public void GotoState3()	//CRANE
	{
		crane.SetActive(true);
		craneCam.SetActive(true);
		shipGlow.SetActive(true);

		// Containers are placed at their closed positions before being activated below.
		container[0].transform.position = levelScript.GetContainer1Position().position;
		container[0].transform.rotation = levelScript.GetContainer1Position().rotation;
		
		container[1].transform.position = levelScript.GetContainer2Position().position;
		container[1].transform.rotation = levelScript.GetContainer2Position().rotation;
		
		container[2].transform.position = levelScript.GetContainer3Position().position;
		container[2].transform.rotation = levelScript.GetContainer3Position().rotation;
		
		container[3].transform.position = levelScript.GetContainer4Position().position;
		container[3].transform.rotation = levelScript.GetContainer4Position().rotation;

		container[0].SetActive(true);

		// The thresholds here are one higher than in GotoState2, so crane level 5 shows two
		// containers and level 7 shows three.
		if(PlayerPrefs.GetInt("LoadedLevel") > 4)
			container[1].SetActive(true);
		if(PlayerPrefs.GetInt("LoadedLevel") > 6)
			container[2].SetActive(true);
		if(PlayerPrefs.GetInt("LoadedLevel") == 8)
		{
			container[3].SetActive(true);
		}
	}
}
