/*
 * Gear selector display that moves between park, drive and BACKWARDS from input, swapping the
 * indicator texture and logging a score event on each change. From park either gear can be chosen,
 * but from drive or backwards the only way out is park, so changing direction always passes
 * through park. Start calls ResetIndicator, so the initial mode is logged too.
 */
using UnityEngine;

public class EngineModeIndicatorController : MonoBehaviour 
{
	public Texture driveTexture;
	public Texture parkTexture;
	public Texture backwardsTexture;
	public Renderer renderer;
	
	protected EngineMode engineMode;
	
	/* Use this for initialization */
	void Start ()
	{
		ResetIndicator ();
	}
	
	/* Update is called once per frame */
	void Update()
	{
		switch (engineMode)
		{
			case EngineMode.PARK:
				if (InputController.MustSwitchEngineModeBackwards())
				{
					engineMode = EngineMode.BACKWARDS;
					ResetIndicator ();
				}
				// The two checks run independently. If both inputs fire in one frame, drive is
				// applied last and both changes are logged.
				if (InputController.MustSwitchEngineModeDrive())
				{
					engineMode = EngineMode.DRIVE;
					ResetIndicator ();
				}
				break;
			default:
				if (InputController.MustSwitchEngineModePark())
				{
					engineMode = EngineMode.PARK;
					ResetIndicator ();
				}
				break;
		}
	}
	
	protected void ResetIndicator ()
	{
		if (engineMode == EngineMode.BACKWARDS)
		{
			renderer.material.mainTexture = backwardsTexture;
			ScoreEventLogger.logger.Log(ScoreEvent.ENGINE_MODE_BACKWARDS);
		}
		else if (engineMode == EngineMode.DRIVE)
		{
			renderer.material.mainTexture = driveTexture;
			ScoreEventLogger.logger.Log(ScoreEvent.ENGINE_MODE_DRIVE);
		}
		else if (engineMode == EngineMode.PARK)
		{
			renderer.material.mainTexture = parkTexture;
			ScoreEventLogger.logger.Log(ScoreEvent.ENGINE_MODE_PARK);
		}
	}
}
