using UnityEngine;

/// <summary>
/// _stateMachine must be assigned before the animator enters a state using this behaviour, because
/// the callbacks below dereference it.
/// </summary>
public class AIStateMachineLink : StateMachineBehaviour {

	protected AIStateMachine _stateMachine;

	public AIStateMachine stateMachine {
		set {
			_stateMachine = value;
		}
	}
}

public class RootMotionConfigurator : AIStateMachineLink {

	[SerializeField]
	private int _rootPosition = 0;					
	[SerializeField]
	private int _rootRotation = 0;				

	/// <summary>
	/// Fires when transition to animation clip with RootMotionConfigurator
	/// </summary>
	/// <param name="animator"></param>
	/// <param name="animatorStateInfo"></param>
	/// <param name="layerIndex"></param>
	override public void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
		// Exit adds the negated values, so each enter/exit pair nets to zero. For example,
		// _rootPosition 1 adds +1 on enter and -1 on exit.
		_stateMachine.AddRootMotionRequest(_rootPosition, _rootRotation);
	}

	/// <summary>
	/// Fires when transition from animation clip with RootMotionConfigurator
	/// </summary>
	/// <param name="animator"></param>
	/// <param name="animatorStateInfo"></param>
	/// <param name="layerIndex"></param>
	override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
		_stateMachine.AddRootMotionRequest(-_rootPosition, -_rootRotation);
	}
}
