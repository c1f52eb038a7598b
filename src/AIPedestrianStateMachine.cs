/*
 * Pedestrian state machine that exposes field of view, sight, hearing and health to its states.
 * After the base update it copies the nav agent's speed and the seeking value into Animator
 * parameters every frame.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class AIPedestrianStateMachine : AIStateMachine
{
	[SerializeField]
	[Range(10f, 180f)]
	private float       _fov         = 60f;
	[SerializeField]
	[Range(0f, 1f)]
	private float       _sight       = 1f;
	[SerializeField]
	[Range(0f, 1f)]
	private float       _hearing     = 1f;
	[SerializeField]
	[Range(0, 100)]
	private int         _health      = 1;
	
	private int         _seeking;
	
	/// <summary>
	/// Parameter names are hashed once when the object is constructed, so Update can set them
	/// without string lookups.
	/// </summary>
	private int         _seekingParameterID    = Animator.StringToHash("Seeking");
	private int         _speedParameterID      = Animator.StringToHash("Speed");
	
	public float fov
	{
		get
		{		
			return _fov;
		}	
	}
	
	public int health
	{
		get
		{
			return _health;
		}
		set
		{
			_health = value;
		}
	}
	
	public float hearing
	{
		get
		{
			return _hearing;
		}
	}
	
	/// <summary>
	/// Returns the integer seeking field widened to float.
	/// </summary>
	public float seeking
	{
		get
		{
			return _seeking;
		}
	}
	
	public float sight
	{
		get
		{
			return _sight;
		}
	}
	
	public float speed
	{
		get
		{
			return _navAgent.speed;
		}
		set
		{
			_navAgent.speed = value;
		}
	}
	
	protected override void Update()
	{
		base.Update();
		_animator.SetFloat(_speedParameterID, _navAgent.speed);	
		_animator.SetInteger(_seekingParameterID, _seeking);
	}
}
