/*
 * Toggle indicator that flips isOn each time its named input button is pressed, swaps between the
 * on and off materials, and optionally logs the matching score event.
 */
using UnityEngine;

public class TwoStateIndicatorController : MonoBehaviour 
{
	public Material      stateOnMat;
	public Material      stateOffMat;
	public Renderer      renderer;
	
	public string        button;
	protected bool       wasKeyDown;
	
	public bool isOn;
	
	public bool          logEvent;
	public ScoreEvent    switchOnEvent;
	public ScoreEvent    switchOffEvent;
	
	/* Use this for initialization */
	void Start ()
	{
		        
	}
	
	/* Update is called once per frame */
	void Update ()
	{
		bool isKeyDown = Input.GetButtonDown(button);
		
		// Together with wasKeyDown, this limits each press to a single flip.
		if (!wasKeyDown && isKeyDown)
		{
			isOn = !isOn;
			
			if (isOn)
			{
				// The material is set only on a toggle, so before the first press the renderer
				// shows whatever material the scene assigned.
				renderer.material = stateOnMat;
				if (logEvent)
				{
					ScoreEventLogger.logger.Log(switchOnEvent);
				}
			}
			else
			{
				renderer.material = stateOffMat;
				if (logEvent)
				{
					ScoreEventLogger.logger.Log(switchOffEvent);
				}
			}
		}
		
		wasKeyDown = isKeyDown;
	}
}
