/*
 * Driver head-look controller that polls input in a coroutine and sets Animator bools to turn the
 * camera toward a mirror or window while the matching input is held. From FORWARD, _Rotate sets
 * one direction's bool, stores that direction and logs a score event. From any other direction,
 * releasing that direction's input calls _Reset, which clears every bool and returns to FORWARD.
 * Only one look direction is active at a time.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class MainCameraController : MonoBehaviour 
{
	/// <summary>
	/// Checks per second; the coroutine waits 1/24 of a second, about 0.042 seconds, between
	/// checks.
	/// </summary>
	protected const float INPUT_CHECK_RATE = 24.0f;
	
	protected CameraDirection cameraDirection;
	
	public Transform carTransform;

	protected Vector3 leftMirrorDirection   = new Vector3( 0.0f, -45.0f, 0.0f);
	protected Vector3 leftWindowDirection   = new Vector3( 0.0f, -90.0f, 0.0f);
	protected Vector3 rearMirrorDirection   = new Vector3(-10.0f,  45.0f, 0.0f);
	protected Vector3 rightMirrorDirection  = new Vector3( 0.0f,  45.0f, 0.0f);
	protected Vector3 rightWindowDirection  = new Vector3( 0.0f,  70.0f, 0.0f); 
	
	protected Vector3 originalDirection   = new Vector3(0.0f, 8.0f, 0.0f);
	
	private Animator _animator;
	private int      _toLeftMirrorHash;
	private int      _toLeftWindowHash;
	private int      _toRearHash;
	private int      _toRightMirrorHash; 
	private int      _toRightWindowHash; 
	
	private void Awake()
	{
		_animator         = GetComponent<Animator>();
		_toLeftMirrorHash = Animator.StringToHash("ToLeftMirror");
		_toLeftWindowHash = Animator.StringToHash("ToLeftWindow");
		_toRearHash       = Animator.StringToHash("ToRear");
		_toRightMirrorHash= Animator.StringToHash("ToRightMirror");
		_toRightWindowHash= Animator.StringToHash("ToRightWindow");
		// The polling coroutine starts here and loops for as long as it runs.
		StartCoroutine(ControlDirection());
	}
	
	private IEnumerator ControlDirection ()
	{
		while (true)
		{
			switch (cameraDirection)
			{
				case CameraDirection.FORWARD:
					// Checks follow a fixed priority: right window, right mirror, left window,
					// left mirror, then inside mirror. Only the first held input is used.
					if (InputController.MustCheckRightWindow())
					{
						_Rotate(CameraDirection.RIGHT_WINDOW); 
					}
					else if (InputController.MustCheckRightMirror())
					{
						_Rotate(CameraDirection.RIGHT_MIRROR);
					}
					else if (InputController.MustCheckLeftWindow())
					{
						_Rotate(CameraDirection.LEFT_WINDOW);					
					}
					else if (InputController.MustCheckLeftMirror())
					{
						_Rotate(CameraDirection.LEFT_MIRROR);
					}
					else if (InputController.MustCheckInsideMirror())
					{
						_Rotate(CameraDirection.REAR_MIRROR);
					}
					break;
				default:
					// Only the input for the current direction matters here. Other inputs are
					// ignored until the camera returns to FORWARD, so switching to another look
					// needs a release first.
					if (!InputController.MustCheckRightWindow()  && cameraDirection == CameraDirection.RIGHT_WINDOW ||
						!InputController.MustCheckRightMirror()  && cameraDirection == CameraDirection.RIGHT_MIRROR ||
						!InputController.MustCheckLeftWindow()   && cameraDirection == CameraDirection.LEFT_WINDOW  ||
						!InputController.MustCheckLeftMirror()   && cameraDirection == CameraDirection.LEFT_MIRROR  ||
						!InputController.MustCheckInsideMirror() && cameraDirection == CameraDirection.REAR_MIRROR )
					{
						_Reset();
					}
					break;
			}
			
			// 1 / INPUT_CHECK_RATE is float division because the constant is a float.
			yield return new WaitForSeconds(1 / INPUT_CHECK_RATE);
		}
	}
	
	protected void _Reset ()
	{
		cameraDirection = CameraDirection.FORWARD;
		
		_animator.SetBool(_toLeftMirrorHash, false);
		_animator.SetBool(_toLeftWindowHash, false);
		_animator.SetBool(_toRearHash, false);
		_animator.SetBool(_toRightMirrorHash, false);
		_animator.SetBool(_toRightWindowHash, false);
	}
	
	protected void _Rotate (CameraDirection direction)
	{
		// scoreEvent needs an initial value to be definitely assigned, because the switch has no
		// default case.
		ScoreEvent scoreEvent = ScoreEvent.LOOK_AT_REAR_MIRROR;
		switch (direction)
		{
			case CameraDirection.LEFT_MIRROR:
				_animator.SetBool(_toLeftMirrorHash, true);
				scoreEvent = ScoreEvent.LOOK_AT_LEFT_MIRROR;
				break;
			case CameraDirection.LEFT_WINDOW:
				_animator.SetBool(_toLeftWindowHash, true);
				scoreEvent = ScoreEvent.LOOK_AT_LEFT_WINDOW;
				break;
			case CameraDirection.REAR_MIRROR:
				_animator.SetBool(_toRearHash, true);
				scoreEvent = ScoreEvent.LOOK_AT_REAR_MIRROR;
				break;
			case CameraDirection.RIGHT_MIRROR:
				_animator.SetBool(_toRightMirrorHash, true);
				scoreEvent = ScoreEvent.LOOK_AT_RIGHT_MIRROR;
				break;
			case CameraDirection.RIGHT_WINDOW:
				_animator.SetBool(_toRightWindowHash, true);
				scoreEvent = ScoreEvent.LOOK_AT_RIGHT_WINDOW;
				break;
		}
		
		cameraDirection = direction;
		
		ScoreEventLogger.logger.Log(scoreEvent);
	}
}
