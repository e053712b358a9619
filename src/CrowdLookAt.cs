/*
 * Each frame, freezes this crowd member's Animator while the game is paused and eases its facing
 * toward the main camera.
 */
using UnityEngine;
using Privador;

public class CrowdLookAt : MonoBehaviour
{
	Animator		_animator;

	void Start()
	{
		_animator	= GetComponent<Animator>();
	}

	void Update()
	{
		if( _animator )
		{
			_animator.speed = SingleTon<GameManager>.Instance.gameState == GameManager.GameState.Paused ? 0f : 1f;
		}
		
		if( Camera.main )
		{
			Vector3 	targetDir	= Camera.main.transform.position - transform.position;

			// Zeroing the height difference keeps the turn about the vertical axis only.
			targetDir.y = 0;

			Quaternion 	targetRotation	= Quaternion.LookRotation( targetDir);

			transform.rotation	= Quaternion.Slerp( transform.rotation, targetRotation, Time.deltaTime * 5f );
		}
	}
}
