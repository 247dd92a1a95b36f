using UnityEngine;
using UnityEngine.AI;

public class randomPointOnNavMesh : MonoBehaviour {

  public  float range = 10.0f; //radius of sphere

	bool RandomPoint(Vector3 center, float range, out Vector3 result)
    {
        // Tries up to 30 points; one counts only when the NavMesh lies within 1 unit of it,
        // otherwise zero and false.
        for (int i = 0; i < 30; i++)
        {
            Vector3 randomPoint = center + Random.insideUnitSphere * range; //random point in a sphere
            NavMeshHit hit;
            if (NavMesh.SamplePosition(randomPoint, out hit, 1.0f, NavMesh.AllAreas))
            {
                result = hit.position;
                return true;
            }
        }
        result = Vector3.zero;
        return false;
    }
	 void Update()
    {
        {
            Vector3 point;
            if (RandomPoint(transform.position, range, out point)) //pass in our centre point and radius of area
            {
                Debug.DrawRay(point, Vector3.up, Color.blue, 1.0f); //so you can see with gizmos
            }
        }
    }

}
