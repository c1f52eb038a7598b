using UnityEngine;
using UnityEngine.AI;



/// <summary>
/// Value type, so Set and Clear on a copy leave the stored original unchanged.
/// </summary>
public struct AITarget {

	private AITargetType _type;
	private Collider _collider;
	private Vector3 _position;
	private float _distance;
	private float _time;

	public AITargetType type {
		get {
			return _type;
		}
	}

	public Collider collider {
		get {
			return _collider;
		}
	}

	public Vector3 position {
		get {
			return _position;
		}
	}

	public float distance {
		get {
			return _distance;
		}
		set {
			_distance = value;
		}
	}

	public float time {
		get {
			return _time;
		}
	}

	/// <summary>
	/// Clear this instance.
	/// </summary>
	public void Clear() {
		_type = AITargetType.None;
		_collider = null;
		_position = Vector3.zero;
		// Infinity means any real distance compares as nearer than a cleared target.
		_distance = Mathf.Infinity;
		_time = 0.0f;
	}

	/// <summary>
	/// Set the specified t, c, p and d.
	/// </summary>
	/// <param name="t">T.</param>
	/// <param name="c">C.</param>
	/// <param name="p">P.</param>
	/// <param name="d">D.</param>
	public void Set(AITargetType t, Collider c, Vector3 p, float d) {
		_type = t;
		_collider = c;
		_position = p;
		_distance = d;
		// Records when the target was set, in game time since start.
		_time = Time.time;
	}
}
