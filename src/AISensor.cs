/*
 * Trigger relay that forwards enter, stay and exit events from its collider to the parent state
 * machine. The parent must be assigned before the first trigger callback, or the forwarding call
 * hits a null reference.
 */
using UnityEngine;

public class AISensor : MonoBehaviour
{
	private AIStateMachine _parentStateMachine;
	
	public AIStateMachine parentStateMachine
	{
		set
		{
			_parentStateMachine = value;
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		_parentStateMachine.OnTriggerEvent(AITriggerEventType.Enter, other);
	}
	
	private void OnTriggerStay(Collider other)
	{
		_parentStateMachine.OnTriggerEvent(AITriggerEventType.Stay, other);
	}
	
	private void OnTriggerExit(Collider other)
	{
		_parentStateMachine.OnTriggerEvent(AITriggerEventType.Exit, other);
	}
}
