using UnityEngine;

/// <summary>
/// One state of an AI agent. Its state machine hands itself over at start and passes on the
/// sensor's trigger events while this is the current state.
/// </summary>
public abstract class AIState : MonoBehaviour
{
	protected AIStateMachine _stateMachine;

	public abstract AIStateType GetStateType();

	public virtual void SetStateMachine(AIStateMachine stateMachine)
	{
		_stateMachine = stateMachine;
	}

	public virtual void OnTriggerEvent(AITriggerEventType eventType, Collider other)
	{
	}
}
