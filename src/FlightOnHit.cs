/*
 * When this object collides with something whose tag is in Tag, or with Terrain when
 * terrainHitDestroy is set, it plays a random clip from SoundOnHit at its position. It also calls
 * ApplyDamage with Damage on its own DamageManager, if it has one.
 */
using UnityEngine;

public class FlightOnHit : MonoBehaviour {

	public string[] Tag = new string[] { "Scene" };
	public AudioClip[] SoundOnHit;
	[HideInInspector]
	public bool terrainHitDestroy = false;
	public int Damage = 100;

	// Use this for initialization
	void Start () {

	}

	void OnCollisionEnter(Collision collision)
	{
		bool get = false;
		for (int i = 0; i < Tag.Length; i++)
		{
			if (collision.gameObject.tag == Tag[i])
			{
				get = true;
			}
		}
		
		if (terrainHitDestroy == true && collision.gameObject.tag == "Terrain")
		{
			get = true;
		}
		
		if (get == true)
		{
			// An empty clip array skips the sound, but damage still applies.
			if (SoundOnHit.Length > 0)
			{
				AudioSource.PlayClipAtPoint(SoundOnHit[Random.Range(0, SoundOnHit.Length)], transform.position);
			}
			if (GetComponent<DamageManager>())
			{
				GetComponent<DamageManager>().ApplyDamage(Damage, collision.gameObject);
			}
		}
	}
}
