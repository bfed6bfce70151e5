/*
 * Shows the mission number, time limit and objectives for the "LoadedLevel" pref, waits six
 * seconds, then asynchronously loads the next scene in build order. The time limits shown match
 * the HTC_Timer values set in HTC_LevelScript.Awake.
 */
using UnityEngine;
using System.Collections;

public class HTC_LoadingScreen : MonoBehaviour {
	public GameObject missionText;
	public UnityEngine.UI.Text missionObjectives;
	public UnityEngine.UI.Text timeLimit;

	/// <summary>
	/// Declared as IEnumerator, so Unity runs Start as a coroutine and it can wait before loading.
	/// </summary>
	IEnumerator Start ()
	{
		missionText.GetComponent<UnityEngine.UI.Text>().text = "Mission " + PlayerPrefs.GetInt("LoadedLevel");

		// Levels outside 1 to 8 leave the time and objective texts as they were.
		switch(PlayerPrefs.GetInt("LoadedLevel"))
		{
			case 1:
				timeLimit.text = "Time Limit: 180";
				missionObjectives.text = "1) Take the truck and park it inside the Container.";
				break;
			case 2:
				timeLimit.text = "Time Limit: 180";
				missionObjectives.text = "1) Use the Magnet button of Helicopter to Open/Close the Helicopter Magnet. This Magnet can be used to Pick up Heavy Metallic Objects." +
					"\n2) To pick up an object with Heli's magnet, Hover over it with slow speed and get closer until it is attached." +
					"\n3) Once you've picked up a metallic object using Heli's Magnet, You can release it only in the destination Zone.";
				break;
			case 3:
				timeLimit.text = "Time Limit: 180";
				missionObjectives.text = "1) To pick up a container using crane, Hover it over the container and get closer until attached." +
					"\n2) To release the container, take it inside the destination zone located in the ship.";
				break;
			case 4:
				timeLimit.text = "Time Limit: 300";
				missionObjectives.text = "1) Take Both Containers and release them near the crane.";
				break;
			case 5:
				timeLimit.text = "Time Limit: 300";
				missionObjectives.text = "1) Place both containers inside the ship.";
				break;
			case 6:
				timeLimit.text = "Time Limit: 400";
				missionObjectives.text = "1) Take all three Containers and release them near the crane.";
				break;
			case 7:
				timeLimit.text = "Time Limit: 400";
				missionObjectives.text = "1) Place all three containers inside the ship.";
				break;
			case 8:
				timeLimit.text = "Time Limit: 600";
				missionObjectives.text = "1) Take all Four Containers and release them near the crane.\n2) Place all Four containers inside the ship.";
				break;
		}
		// WaitForSeconds uses scaled time, so a timeScale of 0 would stall this wait.
		yield return new WaitForSeconds(6.0f);
		// Loads by build index plus one, so the gameplay scene must come directly after this one
		// in build order.
		Application.LoadLevelAsync(Application.loadedLevel + 1);
	}
	void Update () {
	}
}
