using UnityEngine;

/// <summary>
/// A radar in the corner with a blip for each active object tagged with one of EnemyTag within
/// range, placed by its offset along the helicopter's right and forward axes.
/// </summary>
public class RadarSystem : MonoBehaviour
{
	/// <summary>
	/// DummyTruckScript switches it to "Arm" and "Target" while a load hangs, and back after the drop.
	/// </summary>
	public string[] EnemyTag = { "Container", "Arm" };
	public float range = 100;
	private Texture2D radarT, blipT;

	void Awake ()
	{
		radarT = Resources.Load("RADAR@", typeof(Texture2D)) as Texture2D;
		blipT = Resources.Load("BLIP@", typeof(Texture2D)) as Texture2D;
	}

	void OnGUI ()
	{
		float size = Screen.height * 0.3f;
		Rect radarRect = new Rect(Screen.width * 0.01f, Screen.height * 0.15f, size, size);
		GUI.DrawTexture(radarRect, radarT);
		foreach(string enemyTag in EnemyTag)
		{
			foreach(GameObject enemy in GameObject.FindGameObjectsWithTag(enemyTag))
			{
				Vector3 offset = enemy.transform.position - transform.position;
				if(offset.magnitude > range)
					continue;
				// Right is right on the radar and forward is up; the radar's edge is the range.
				float x = Vector3.Dot(offset, transform.right) / range * size / 2;
				float y = Vector3.Dot(offset, transform.forward) / range * size / 2;
				GUI.DrawTexture(new Rect(radarRect.x + size / 2 + x - 4, radarRect.y + size / 2 - y - 4, 8, 8), blipT);
			}
		}
	}
}
