// Stand-in for the analytics service (not its code): it only prints the screens that are logged.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static GoogleAnalyticsV3 instance;

	void Awake ()
	{
		instance = this;
	}

	public void LogScreen (string title)
	{
		Debug.Log("analytics: screen " + title);
	}
}
