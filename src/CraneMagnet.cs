/*
 * Sets the crane's downLimit every frame while this magnet's collider is in contact with
 * something, so CraneControls refuses to lower it further.
 */
using UnityEngine;

public class CraneMagnet : MonoBehaviour
{
	private CraneControls crane;

	private bool touching;

	private void Start()
	{
		this.touching = false;
	}

	private void Awake()
	{
		this.crane = base.transform.root.GetComponentInChildren<CraneControls>();
	}

	private void Update()
	{
		if (this.touching)
		{
			this.crane.downLimit = true;
		}
	}

	private void OnCollisionEnter()
	{
		this.touching = true;
	}

	private void OnCollisionExit()
	{
		this.touching = false;
	}
}
