using UnityEngine;

/// <summary>
/// Alert state. The enemy stands and turns on the spot looking for its last target; seeing it in
/// sight range in front of its eyes goes back to chase, and after searchingDuration it patrols.
/// </summary>
public class AlertState : IEnemyState {

	private readonly StatePatternEnemy enemy;
	private float searchTimer;

	public AlertState( StatePatternEnemy statePatternEnemy ) {
		enemy = statePatternEnemy;
	}

	public void UpdateState() {
		Look();
		Search();
	}

	public void OnTriggerEnter( Collider other ) {
	}

	public void ToPatrolState() {
		enemy.currentState = enemy.patrolState;
		searchTimer = 0f;
	}

	public void ToAlertState() {
		Debug.Log("Can't transition to same state");
	}

	public void ToChaseState() {
		enemy.currentState = enemy.chaseState;
		searchTimer = 0f;
	}

	private void Look() {
		if (!enemy.chaseTarget) {
			return;
		}
		Vector3 toTarget = enemy.chaseTarget.position + enemy.offset - enemy.eyes.position;
		if (toTarget.magnitude <= enemy.sightRange && Vector3.Dot(enemy.eyes.forward, toTarget) > 0f) {
			ToChaseState();
		}
	}

	private void Search() {
		// Chase may already have taken over this frame.
		if (enemy.currentState != this) {
			return;
		}
		enemy.navMeshAgent.Stop();
		enemy.transform.Rotate(0f, enemy.searchingTurnSpeed * Time.deltaTime, 0f);
		searchTimer += Time.deltaTime;
		if (searchTimer >= enemy.searchingDuration) {
			ToPatrolState();
		}
	}
}
