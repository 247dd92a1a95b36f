/*
 * Runs an enemy's patrol each frame. UpdateState points the NavMeshAgent at a waypoint and resumes
 * it. On arrival it advances the waypoint index and asks the enemy to remove itself if it is not
 * being seen.
 */
using UnityEngine;
 public class PatrolState : IEnemyState {
        private readonly StatePatternEnemy enemy;
        private int nextWayPoint;
 
        public PatrolState(StatePatternEnemy statePatternEnemy) {
            enemy = statePatternEnemy;
        }
 
        #region IEnemyState implementation
 
        public void UpdateState() {
            Patrol();
        }
 
        public void OnTriggerEnter(Collider other) {
        }
 
        public void ToPatrolState() {
            Debug.Log("Can't transition to same state");
        }
 
        public void ToAlertState() {
        }
 
        public void ToChaseState() {
        }
        #endregion
 
        private void Look() {
        }
 
        private void Patrol() {
            enemy.navMeshAgent.stoppingDistance = 10;
            enemy.navMeshAgent.updatePosition = true;
            enemy.navMeshAgent.updateRotation = true;
 
            // With a single waypoint, the target is jittered by 0 to 2.2 units in x and z around
            // wayPosition, and the jitter is re-rolled every frame.
            if (enemy.wayPoints.Length == 1) {
                enemy.navMeshAgent.destination = new Vector3(enemy.wayPosition.x +  Random.Range(0, 2.2f),
                                                              enemy.wayPosition.y,
                                                              enemy.wayPosition.z+  Random.Range(0, 2.2f));
            }
            else
            {
                enemy.navMeshAgent.destination = enemy.wayPoints[nextWayPoint].position;
            }
           
            enemy.navMeshAgent.Resume();
 
            // Arrival means being within 10 units while no path is still being computed. With
            // three waypoints the index runs 0, 1, 2, 0, and each arrival also triggers the
            // DestroyEm check.
            if (enemy.navMeshAgent.remainingDistance <= enemy.navMeshAgent.stoppingDistance && !enemy.navMeshAgent.pathPending) {
                nextWayPoint = (nextWayPoint + 1) % enemy.wayPoints.Length;
                enemy.DestroyEm();
            }

        }
    }
