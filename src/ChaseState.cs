/*
 * Enemy state that, on each update, points the enemy's NavMeshAgent at the chase target's current
 * position and resumes it; ToAlertState hands control to the enemy's alertState.
 */
using UnityEngine;

public class ChaseState : IEnemyState {
	
	private readonly StatePatternEnemy enemy;

	public ChaseState( StatePatternEnemy statePatternEnemy ) {
		enemy = statePatternEnemy;
	}

	public void UpdateState() {
		Look();
	    Chase();
	}
	
	public void OnTriggerEnter( Collider other ) {
	}

	public void ToPatrolState() {
	}

	public void ToAlertState() {
   	    enemy.currentState = enemy.alertState;
   	}

	public void ToChaseState() {
	}
	
	
	private void Look() {
	}

	private void Chase() {
		enemy.navMeshAgent.destination = enemy.chaseTarget.position;
		enemy.navMeshAgent.Resume();
	}
}
