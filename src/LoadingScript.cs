using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {
	public UnityEngine.UI.Text missionObjective;

	/// <summary>
	/// Shows the objective GamePlayScript stored for the coming hunt level, waits, then loads it.
	/// </summary>
	IEnumerator Start ()
	{
		missionObjective.text = PlayerPrefs.GetString("MissionObjective");
		yield return new WaitForSeconds(6.0f);
		Application.LoadLevelAsync(Application.loadedLevel + 1);
	}
}
