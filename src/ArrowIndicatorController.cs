/*
 * Pedal and steering feedback arrow. Each frame LogEvent logs pedal press and release edges as
 * score events, then UpdatePicture reads the same inputs again to show, hide and orient the arrow.
 * The accelerating and braking flags make each event fire once per change rather than every frame.
 */
using UnityEngine;

public class ArrowIndicatorController : MonoBehaviour 
{
	public Transform carTransform;
	
	public Material forwardMaterial;
	public Material leftTurnMaterial;
	public Material rightturnMaterial;
	
	public Renderer renderer;
	
	protected bool accelerating = false;
	protected bool braking = false;
	
	/* Use this for initialization */
	void Start()
	{
		renderer.enabled = false;
	}
	
	/* Update is called once per frame */
	void Update()
	{
		LogEvent ();
		UpdatePicture();
	}
	
	
	protected void LogEvent ()
	{
		bool accelerate = InputController.MustAccelerate();
		bool brake = InputController.MustBrake();
		
		if (accelerate)
		{
			if (!accelerating)
			{
				accelerating = true;
				ScoreEventLogger.logger.Log(ScoreEvent.ACCELERATE);
			}
		}
		else
		{
			// Releasing the accelerator only clears the flag; unlike the brake, it logs no release
			// event.
			accelerating = false;
		}
		
		if (brake)
		{
			if (!braking)
			{
				braking = true;
				ScoreEventLogger.logger.Log(ScoreEvent.PRESS_BRAKE);
			}
		}
		else 
		{
			if (braking)
			{
				braking = false;
				ScoreEventLogger.logger.Log(ScoreEvent.RELEASE_BRAKE);
			}
		}
	}
	
	
	protected void UpdatePicture ()
	{
		bool accelerate = InputController.MustAccelerate();
		bool brake      = InputController.MustBrake();      
		bool left       = InputController.MustTurnLeft();   
		bool right      = InputController.MustTurnRight();  
		
		// The checks run in order and later ones overwrite earlier ones. With accelerate and brake
		// both held and no turn, the brake branch's rotation wins. Holding left and right together
		// matches no branch, so the arrow keeps its previous state.
		if (left && !right)
		{
			renderer.enabled = true;
			renderer.material = leftTurnMaterial;
			// Z is the negated car yaw, so the arrow stays aligned with the car as it turns.
			transform.rotation = Quaternion.Euler(90.0f,-90.0f,-carTransform.rotation.eulerAngles.y);
		}
		if (!left && right)
		{
			renderer.enabled = true;
			renderer.material = rightturnMaterial;
			transform.rotation = Quaternion.Euler(90.0f,-90.0f,-carTransform.rotation.eulerAngles.y);
		}
		if (accelerate && !left && !right)
		{
			renderer.enabled = true;
			renderer.material = forwardMaterial;
			transform.rotation = Quaternion.Euler(90.0f,-90.0f,-carTransform.rotation.eulerAngles.y);
		}
		if (brake && !left && !right)
		{
			renderer.enabled = true;
			renderer.material = forwardMaterial;
			// A Y of +90 instead of -90 points the forward arrow the opposite way while braking.
			transform.rotation = Quaternion.Euler(90.0f,90.0f,-carTransform.rotation.eulerAngles.y);
		}
		if (renderer.enabled && !accelerate && !brake && !left && !right)
		{
			renderer.enabled = false;
		}
	}
}
