// Stand-in for the ad service (not its code): there is no banner; it only prints that it is gone.
using UnityEngine;

public class AdCallerScript : MonoBehaviour
{
	public void destroyBanner ()
	{
		Debug.Log("ads: banner destroyed");
	}
}
