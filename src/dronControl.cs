using UnityEngine;

/// <summary>
/// The player's drone: it starts with a full magazine and, while out, shoots the nearest living
/// zombie in range at its fire rate; it leaves when the magazine is empty.
/// </summary>
public class dronControl : MonoBehaviour
{
    public static int bullets;

    public int magazine = 100;
    public float fireRate = 0.2f;
    public float damage = 50f;
    public float range = 40f;

    float nextShot;

    void Awake()
    {
        bullets = magazine;
    }

    void Update()
    {
        if (Time.time < nextShot)
        {
            return;
        }
        CharacterDamage target = null;
        float nearest = range;
        foreach (CharacterDamage npc in FindObjectsOfType<CharacterDamage>())
        {
            float distance = Vector3.Distance(npc.transform.position, transform.position);
            if (npc.hitPoints > 0f && distance <= nearest)
            {
                target = npc;
                nearest = distance;
            }
        }
        if (!target)
        {
            return;
        }
        nextShot = Time.time + fireRate;
        bullets--;
        Vector3 direction = (target.transform.position - transform.position).normalized;
        target.ApplyDamage(damage, direction, transform.position, transform, true, false);
        if (bullets < 1)
        {
            Destroy(gameObject);
        }
    }
}
