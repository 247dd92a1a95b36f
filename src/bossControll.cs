using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks an NPC as a boss (hits on it skip the body-part handlers). bossIsOn is true while any
/// boss is in play and alive.
/// </summary>
public class bossControll : MonoBehaviour
{
    public static bool bossIsOn;
    static readonly List<bossControll> living = new List<bossControll>();
    CharacterDamage body;

    void Awake()
    {
        body = GetComponent<CharacterDamage>();
    }

    void OnEnable()
    {
        if (!body || body.hitPoints > 0f)
        {
            living.Add(this);
        }
        bossIsOn = living.Count > 0;
    }

    void Update()
    {
        if (body && body.hitPoints <= 0f && living.Remove(this))
        {
            bossIsOn = living.Count > 0;
        }
    }

    void OnDisable()
    {
        living.Remove(this);
        bossIsOn = living.Count > 0;
    }
}
