/*
 * Turn-signal controller that toggles left and right blinker modes from input, logs each switch as
 * a score event and flashes the active lamp's material. Update handles the toggle inputs and calls
 * ResetBlinker to light the chosen lamp and restart the timer, then Blink advances the flashing.
 * Start sets a static reference that lets other code read the mode; it is null until Start has
 * run.
 */
using UnityEngine;

public class BlinkerIndicatorController : MonoBehaviour 
{
	protected static BlinkerIndicatorController blinkerIndicatorController;
	
	public Renderer leftBlinkerRenderer;
	public Renderer rightBlinkerRenderer;
	
	public Material blinkerOffMat;
	public Material blinkerOnMat;
	
	protected BlinkerMode mode;
	protected BlinkerState state;
	
	protected const float BLINK_PERIOD = 0.5f;
	protected float timeSinceLastBlink = 0f;
	
	/* Use this for initialization */
	void Start()
	{
		BlinkerIndicatorController.blinkerIndicatorController = this;
		ResetBlinker();
	}
	
	/* Update is called once per frame */
	void Update()
	{
		if (InputController.MustSwitchLeftBlinker())
		{
			// Pressing the active side turns it off, while pressing the other side switches
			// straight over. If both switches fire in the same frame, the right block runs last
			// and its result stands.
			if (mode == BlinkerMode.LEFT)
			{
				mode = BlinkerMode.OFF;
				ScoreEventLogger.logger.Log(ScoreEvent.SWITCH_LEFT_BLINKER_OFF);
			}
			else
			{
				mode = BlinkerMode.LEFT;
				ScoreEventLogger.logger.Log(ScoreEvent.SWITCH_LEFT_BLINKER_ON);
			}
			
			ResetBlinker();
		}
		
		if (InputController.MustSwitchRightBlinker())
		{
			if (mode == BlinkerMode.RIGHT)
			{
				mode = BlinkerMode.OFF;
				ScoreEventLogger.logger.Log(ScoreEvent.SWITCH_RIGHT_BLINKER_OFF);
			}
			else
			{
				mode = BlinkerMode.RIGHT;
				ScoreEventLogger.logger.Log(ScoreEvent.SWITCH_RIGHT_BLINKER_ON);
			}
			
			ResetBlinker();
		}
	
		Blink ();
	}
	
	protected void Blink ()
	{
		if (mode == BlinkerMode.OFF)
		{
			return;
		}
		
		// The timer is zeroed on the flip frame without adding that frame's time. Each phase
		// therefore lasts about one frame longer than BLINK_PERIOD.
		if (timeSinceLastBlink >= BLINK_PERIOD)
		{
			// Any mode other than LEFT here is RIGHT, because OFF has already returned.
			if (mode == BlinkerMode.LEFT)
			{
				if (state == BlinkerState.ON)
				{
					leftBlinkerRenderer.material = blinkerOffMat;
					state = BlinkerState.OFF;
				}
				else
				{
					leftBlinkerRenderer.material = blinkerOnMat;
					state = BlinkerState.ON;
				}
			}
			else
			{
				if (state == BlinkerState.ON)
				{
					rightBlinkerRenderer.material = blinkerOffMat;
					state = BlinkerState.OFF;
				}
				else
				{
					rightBlinkerRenderer.material = blinkerOnMat;
					state = BlinkerState.ON;
				}
			}
			
			timeSinceLastBlink = 0f;
		}
		else
		{
			timeSinceLastBlink += Time.deltaTime;
		}
	}
	
	public static BlinkerIndicatorController GetBlinkerIndicatorController()
	{
		return blinkerIndicatorController;
	}
	
	public BlinkerMode GetMode ()
	{
		return mode;
	}
	
	protected void ResetBlinker()
	{
		switch (mode) 
		{
		case BlinkerMode.OFF:
			leftBlinkerRenderer.material = blinkerOffMat;
			rightBlinkerRenderer.material = blinkerOffMat;
			break;
		case BlinkerMode.LEFT:
			leftBlinkerRenderer.material = blinkerOnMat;
			rightBlinkerRenderer.material = blinkerOffMat;
			break;
		// The default case covers RIGHT.
		default:
			leftBlinkerRenderer.material = blinkerOffMat;
			rightBlinkerRenderer.material = blinkerOnMat;
			break;
		}
		
		state = BlinkerState.ON;
		
		// The freshly lit lamp stays lit for a whole period before Blink first flips it.
		timeSinceLastBlink = 0f;
	}
}
