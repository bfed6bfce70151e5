/*
 * Publishes accelerometer input minus a baseline that Calliberate captures from the current
 * reading; the baseline starts at zero, so raw input passes through until then.
 */
using UnityEngine;

public class AccelerometerCalibrator : MonoBehaviour
{
	private static Vector3 FirstInput;

	public static Vector3 CalliberatedInput;

	private void Start()
	{
		AccelerometerCalibrator.FirstInput = Vector3.zero;
	}

	private void Update()
	{
		AccelerometerCalibrator.CalliberatedInput = Input.acceleration - AccelerometerCalibrator.FirstInput;
	}

	public static void Calliberate()
	{
		AccelerometerCalibrator.FirstInput = Input.acceleration;
	}
}
