using UnityEngine;

/// <summary>
/// Drone mission settings on the WaveManager object: killedZombies is the number of zombies each
/// wave sends; protectedfriends counts the friends still alive, reported at the mission's end.
/// </summary>
public class droneMissionControl : MonoBehaviour
{
    public static int protectedfriends;

    public int killedZombies;
    public GameObject[] friends;

    void Update()
    {
        int alive = 0;
        foreach (GameObject friend in friends)
        {
            if (friend && friend.activeInHierarchy)
            {
                CharacterDamage health = friend.GetComponent<CharacterDamage>();
                if (!health || health.hitPoints > 0f)
                {
                    alive++;
                }
            }
        }
        protectedfriends = alive;
    }

    // The count belongs to this mission only.
    void OnDestroy()
    {
        protectedfriends = 0;
    }
}
