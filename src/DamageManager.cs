using UnityEngine;

/// <summary>
/// Hit points of the helicopter. At 0 or below the Effect is left where it was and it is destroyed.
/// </summary>
public class DamageManager : MonoBehaviour
{
	public int HP = 100;
	public GameObject Effect;

	public void ApplyDamage (int damage, GameObject killer)
	{
		HP -= damage;
		if(HP <= 0)
		{
			if(Effect)
				Object.Instantiate(Effect, transform.position, transform.rotation);
			Object.Destroy(gameObject);
		}
	}
}
