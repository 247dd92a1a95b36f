using UnityEngine;

/// <summary>
/// One state of StatePatternEnemy: updated every frame, told of triggers, and asked to hand over to
/// another state.
/// </summary>
public interface IEnemyState
{
    void UpdateState();

    void OnTriggerEnter(Collider other);

    void ToPatrolState();

    void ToAlertState();

    void ToChaseState();
}
