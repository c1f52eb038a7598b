using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Base for AI agents: keeps the visual threat, joins the states, the sensor and the animator's
/// links at start, and passes the sensor's trigger events to the current state.
/// </summary>
public abstract class AIStateMachine : MonoBehaviour
{
	// A field, not a property: AITarget is a struct that callers Set in place.
	public AITarget VisualThreat = new AITarget();

	[SerializeField]
	protected AIStateType _currentStateType = AIStateType.Idle;
	[SerializeField]
	protected SphereCollider _sensorTrigger = null;

	protected Dictionary<AIStateType, AIState> _states = new Dictionary<AIStateType, AIState>();
	protected AIState _currentState = null;
	// Each root motion enter adds its request and the matching exit takes it back.
	protected int _rootPositionRefCount = 0;
	protected int _rootRotationRefCount = 0;

	protected NavMeshAgent _navAgent;
	protected Animator _animator;

	/// <summary>
	/// World centre of the sensor's sphere.
	/// </summary>
	public Vector3 sensorPosition
	{
		get
		{
			return _sensorTrigger.transform.position + _sensorTrigger.transform.rotation * _sensorTrigger.center;
		}
	}

	public float sensorRadius
	{
		get
		{
			return _sensorTrigger.radius;
		}
	}

	protected virtual void Awake()
	{
		_navAgent = GetComponent<NavMeshAgent>();
		_animator = GetComponent<Animator>();
	}

	protected virtual void Start()
	{
		// Keyed by each body part's Rigidbody, the id IsColliderVisible looks up.
		if (GameSceneManager.instance != null)
		{
			foreach (Rigidbody bodyPart in GetComponentsInChildren<Rigidbody>(true))
			{
				GameSceneManager.instance.RegisterAIStateMachine(bodyPart.GetInstanceID(), this);
			}
		}

		if (_sensorTrigger != null)
		{
			AISensor sensor = _sensorTrigger.GetComponent<AISensor>();
			if (sensor != null)
			{
				sensor.parentStateMachine = this;
			}
		}

		foreach (AIState state in GetComponents<AIState>())
		{
			state.SetStateMachine(this);
			_states[state.GetStateType()] = state;
		}
		_states.TryGetValue(_currentStateType, out _currentState);

		if (_animator != null)
		{
			foreach (AIStateMachineLink link in _animator.GetBehaviours<AIStateMachineLink>())
			{
				link.stateMachine = this;
			}
		}
	}

	protected virtual void Update()
	{
	}

	public virtual void OnTriggerEvent(AITriggerEventType type, Collider other)
	{
		if (_currentState != null)
		{
			_currentState.OnTriggerEvent(type, other);
		}
	}

	public void AddRootMotionRequest(int rootPosition, int rootRotation)
	{
		_rootPositionRefCount += rootPosition;
		_rootRotationRefCount += rootRotation;
	}
}
