/*
 * Base for pedestrian AI states that turns sensor trigger events into visual threats for the
 * owning pedestrian state machine. SetStateMachine must run before any trigger event arrives,
 * because OnTriggerEvent and IsColliderVisible read the sensor position, field of view, sight and
 * current threat through the cast reference. A player collider that enters or stays in the sensor
 * is raycast toward. If it is the nearest counted hit, it is recorded as the visual threat.
 */
using UnityEngine;

public abstract class AIPedestrianState : AIState
{
	protected AIPedestrianStateMachine _pedestrianStateMachine;
	protected int                      _playerLayerMask           = -1;
	protected int                      _bodyPartLayerMask         = -1;
	
	private void Awake()
	{
		// GetMask ORs together the bits of the four named layers. Adding 1 also sets bit 0, the
		// Default layer, because none of the named layers is layer 0.
		_playerLayerMask   = LayerMask.GetMask("Low FPS", "Medium FPS", "High FPS", "Player") + 1;
		// Holds a layer index, not a bit mask, and IsColliderVisible compares it directly with a
		// hit object's layer.
		_bodyPartLayerMask = LayerMask.NameToLayer("AI Body Part");
	}
	
	public override void OnTriggerEvent(AITriggerEventType eventType, Collider other)
	{
		if (eventType != AITriggerEventType.Exit)
		{
			AITargetType visualThreatType = _pedestrianStateMachine.VisualThreat.type;
			if (other.CompareTag("Player"))
			{
				float distance = Vector3.Distance(_pedestrianStateMachine.sensorPosition, 
												 other.transform.position);
				// A player replaces the stored threat when that threat is not already a player, or
				// when this player is nearer than the recorded one. This keeps the closest visible
				// player.
				if (visualThreatType != AITargetType.Visual_Player || (visualThreatType == AITargetType.Visual_Player && distance < _pedestrianStateMachine.VisualThreat.distance))
				{
					RaycastHit hitInfo;
					if (IsColliderVisible(other, out hitInfo, _playerLayerMask))
					{
						_pedestrianStateMachine.VisualThreat.Set(AITargetType.Visual_Player, other, other.transform.position, distance);
					}
				}
			}
			else if (other.CompareTag("AI Sound Emitter"))
			{
				SphereCollider soundEmitter = (SphereCollider)other;
				Vector3 position = _pedestrianStateMachine.sensorPosition;
				Vector3 direction = Vector3.zero;
				float distanceToTravel = 0f;
				
				float distance = Vector3.Distance(direction, position);
				float factor   = distance / distanceToTravel;
				factor += factor * (1.0f - _pedestrianStateMachine.hearing);
				if (factor <= 1f)
				{
				}
			}
		}
	}		
	
	public override void SetStateMachine(AIStateMachine stateMachine)
	{
		base.SetStateMachine(stateMachine);
		
		_pedestrianStateMachine = (AIPedestrianStateMachine)stateMachine;
	}
	
	protected virtual bool IsColliderVisible(Collider other, out RaycastHit hitInfo, int layerMask = -1)
	{
		hitInfo = new RaycastHit();
		Vector3 origin = _pedestrianStateMachine.sensorPosition;
		Vector3 direction = other.transform.position - origin;
		float angle = Vector3.Angle(direction, transform.forward);
		// The target must lie within half the field of view on either side of forward. With fov
		// 60, a target 40 degrees off forward is rejected because 40 is more than 30.
		if (angle > _pedestrianStateMachine.fov * 0.5f)
		{
			return false;
		}
		
		// Ray length is the sensor radius scaled by sight in 0..1, so sight 0.5 halves the range.
		// All hits are gathered and the loop picks the nearest one.
		RaycastHit[] hits = Physics.RaycastAll(origin, direction.normalized, _pedestrianStateMachine.sensorRadius * _pedestrianStateMachine.sight, layerMask);
		float closestDistance = float.MaxValue;
		Collider collider = null;
		foreach (RaycastHit hit in hits)
		{
			if (hit.distance < closestDistance)
			{
				if (hit.transform.gameObject.layer == _bodyPartLayerMask)
				{
					// Body parts that belong to this same state machine are skipped, so the
					// pedestrian cannot block its own view. The owner is looked up through the
					// hit's rigidbody instance ID.
					if (_stateMachine != GameSceneManager.instance.GetAIStateMachine(hit.rigidbody.GetInstanceID()))
					{
						closestDistance = hit.distance;
						collider        = hit.collider;
						hitInfo         = hit;
					}
				}
				else
				{
					closestDistance = hit.distance;
					collider        = hit.collider;
					hitInfo         = hit;
				}
			}
		}
		
		// The target counts as visible only when the nearest counted hit is the target's own game
		// object. Any closer collider hides it.
		return (collider && collider.gameObject == other.gameObject);
	}
}
