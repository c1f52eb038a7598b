/*
 * Dashboard needles that either follow engine force or play a start-up sweep. Update toggles the
 * engine on MustStartStopEngine, and turning it on sets starting. While starting is true,
 * AnimateStarting swings both needles out and back; after that, AnimateSpeedChange drives them
 * from the PlayerController's current engine force. Start records each needle's initial Z
 * rotation, which the speed animation uses as its zero point.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaugesController : MonoBehaviour
{
	public Text infoPanel;
	
	public GameObject tachometerIndex;
	public PlayerController playerController;
	
	public GameObject speedometerIndex;
	
	protected const float TACHOMETER_START_ROTATION_SPEED = 500.0f;
	protected const float TACHOMETER_START_DELTA = 250.0f;
	
	protected const float SPEEDOMETER_START_ROTATION_SPEED = 500.0f;
	protected const float SPEEDOMETER_START_DELTA = 250.0f;
	
	/// <summary>
	/// -1 sweeps outward and +1 sweeps back. Each needle's delta tracks how many degrees the sweep
	/// has covered.
	/// </summary>
	protected float tachometerRotationDir = -1.0f;
	protected float speedometerRotationDir = -1.0f;
	
	protected float tachometerDelta          = 0.0f;
	protected float tachometerInitialZRotation = 0.0f;
	
	protected float speedometerDelta          = 0.0f;
	protected float speedometerInitialZRotation = 0.0f;
	
	protected bool started  = false;
	protected bool starting = false;
	
	void Start ()
	{
		tachometerInitialZRotation = tachometerIndex.transform.rotation.eulerAngles.z;
		speedometerInitialZRotation = speedometerIndex.transform.rotation.eulerAngles.z;
	}

	// Update is called once per frame
	void Update ()
	{
		if (InputController.MustStartStopEngine())
		{
			// Presses during a sweep are ignored. Turning the engine off clears started and plays
			// no sweep.
			if (!starting)
			{
				started = !started;
				starting = started;
			}
		}
		
		// While starting, the needles sweep out and back instead of following the engine force;
		// AnimateStarting clears starting when the sweep ends.
		if (starting)
		{
			AnimateStarting();
		}
		else
		{
			AnimateSpeedChange();
		}
	}
	
	protected void AnimateSpeedChange()
	{
		speedometerIndex.transform.rotation = Quaternion.Euler(speedometerIndex.transform.rotation.eulerAngles.x, speedometerIndex.transform.rotation.eulerAngles.y, speedometerInitialZRotation);
		// The needle is reset to its zero angle, then turned by -7.7 degrees per unit of force, so
		// a force of 10 gives -77 degrees. The tachometer uses -9, giving -90.
		speedometerIndex.transform.Rotate(new Vector3(0f, 0f, -7.7f * playerController.GetCurrentEngineForce()));
		
		tachometerIndex.transform.rotation = Quaternion.Euler(tachometerIndex.transform.rotation.eulerAngles.x, tachometerIndex.transform.rotation.eulerAngles.y, tachometerInitialZRotation);
		tachometerIndex.transform.Rotate(new Vector3(0.0f, 0.0f, -9f * playerController.GetCurrentEngineForce()));
	}
	
	protected void AnimateStarting()
	{
		// Subtracting a negative direction grows delta by 500 degrees per second, so the outward
		// leg reaches 250 after about half a second. The return leg shrinks delta at the same
		// rate.
		tachometerDelta -= tachometerRotationDir * TACHOMETER_START_ROTATION_SPEED * Time.deltaTime;
		
		if (tachometerRotationDir < 0f)
		{
			if (tachometerDelta < TACHOMETER_START_DELTA )
			{
				tachometerIndex.transform.Rotate(new Vector3(0.0f, 0.0f, TACHOMETER_START_ROTATION_SPEED * tachometerRotationDir * Time.deltaTime));
			}
			else
			{
				tachometerRotationDir = 1f;
			}
		}
		else
		{
			// The return stops once less than one frame's step remains, and then starting is
			// cleared. Both needles share the same constants, so they finish on the same frame.
			if (tachometerDelta > TACHOMETER_START_ROTATION_SPEED * Time.deltaTime)
			{
				tachometerIndex.transform.Rotate(new Vector3(0.0f, 0.0f, TACHOMETER_START_ROTATION_SPEED * tachometerRotationDir * Time.deltaTime));
			}
			else
			{
				tachometerDelta = 0.0f;
				tachometerRotationDir = -1f;
				starting = false;
			}
		}
		
		
		
		speedometerDelta -= speedometerRotationDir * SPEEDOMETER_START_ROTATION_SPEED * Time.deltaTime;
		
		if (speedometerRotationDir < 0f)
		{
			if (speedometerDelta < SPEEDOMETER_START_DELTA )
			{
				speedometerIndex.transform.Rotate(new Vector3(0.0f, 0.0f, SPEEDOMETER_START_ROTATION_SPEED * speedometerRotationDir * Time.deltaTime));
			}
			else
			{
				speedometerRotationDir = 1f;
			}
		}
		else
		{
			if (speedometerDelta > SPEEDOMETER_START_ROTATION_SPEED * Time.deltaTime)
			{
				speedometerIndex.transform.Rotate(new Vector3(0.0f, 0.0f, SPEEDOMETER_START_ROTATION_SPEED * speedometerRotationDir * Time.deltaTime));
			}
			else
			{
				speedometerDelta = 0.0f;
				speedometerRotationDir = -1f;
				starting = false;
			}
		}
		
		// During the sweep, the panel shows the speedometer needle's Euler angles.
		infoPanel.text = "x=" + speedometerIndex.transform.eulerAngles.x + "\n" +
						 "y=" + speedometerIndex.transform.eulerAngles.y + "\n" +
						 "z=" + speedometerIndex.transform.eulerAngles.z;
	}
}
