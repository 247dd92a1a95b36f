/*
 * Turns a head collider into a headshot zone. At start it registers the collider with the owner's
 * NPCAttack, tags it, copies the owner's hit particles onto an added Hit_Normal and may give the
 * head a helmet. A hit rolls damage in the tens of thousands. If the owner's hit points drop to 1
 * or below, the head is hidden, its colliders are switched off, both headshot counters are raised,
 * and the HUD is flagged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(CapsuleCollider))]
public class headShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (transform.root.GetComponent<bossControll> ()) {
			this.enabled = false;
		}
		if (GetComponent<CapsuleCollider> ()) {
			transform.root.GetComponent<NPCAttack> ().headshootcol = GetComponent<CapsuleCollider> ();
		}
		gameObject.tag = "HeadShoot";
		gameObject.AddComponent<Hit_Normal> ();
		gameObject.GetComponent<Hit_Normal> ().ParticleHit = transform.root.GetComponent<CharacterDamage> ().ParticleHit;
		gameObject.GetComponent<Hit_Normal> ().ParticleFlow = transform.root.GetComponent<CharacterDamage> ().ParticleFlow;
        // The helmet chance, in percent, grows with the mission. Example: mission 20 gives 10, so
        // rolls 1 to 10 out of the integer range 1 to 99 spawn a helmet. Only AI owners that are
        // not holding something qualify.
        float ChanceToSpawn = ((GamePrefs.currentMission+30)/5f);
		float chancee = Random.Range (1, 100);
		if (transform.root.GetComponent<AI> () && chancee <= ChanceToSpawn && !transform.root.GetComponent<AI> ().holdSomething ) {
			// The tier is mission / 15 in integer math, capped at 2. Missions 0–14 get helmet1
			// lasting 3 hits, 15–29 get helmet2 with 5, and 30 and up get helmet3 with 10.
			int Helmets = GamePrefs.currentMission / 15;
			if (Helmets > 2) {
				Helmets = 2;
			}
			GameObject go;
			switch (Helmets) {
			case 0:
				go = Instantiate (transform.root.GetComponent<CharacterDamage> ().helmet1);
				go.GetComponent<helmet> ().damageCount = 3;
				go.transform.SetParent (transform,false);
				break;
			case 1:
				go = Instantiate (transform.root.GetComponent<CharacterDamage> ().helmet2);
				go.GetComponent<helmet> ().damageCount = 5;
				go.transform.SetParent (transform,false);
				break;
            case 2:
				go = Instantiate (transform.root.GetComponent<CharacterDamage> ().helmet3);
				go.GetComponent<helmet> ().damageCount = 10;
				go.transform.SetParent (transform,false);
				break;
			default:
                go = Instantiate(transform.root.GetComponent<CharacterDamage>().helmet3);
                go.GetComponent<helmet>().damageCount = 10;
				go.transform.SetParent (transform,false);
				break;
			}

		}
	}
	
	public void ApplyDamage (float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer) {

		if(transform.root.GetComponent<CharacterDamage>().hitPoints >0){
            if (transform.root.GetComponent<AI>().PlayDead)
            {
                transform.root.GetComponent<AI>().awakeFromDead();
                return;
            }
            // The roll is hp × 0.2..1.8 + 20000. Example: at 500 hit points the hit is 20100 to
            // 20900, so it exceeds the current hit points whenever they are below 25000.
            float actualDamage =  transform.root.GetComponent<CharacterDamage>().hitPoints*Random.Range(0.2f,1.8f) + 20000;
            GetComponentInParent<CharacterDamage>().ApplyDamage(actualDamage, attackDir, attackerPos, attacker, true, false);

            // An owner left above 1 hit point keeps its body collider on. Otherwise the head is
            // removed and counted in both headshot totals.
            if (transform.root.GetComponent<CharacterDamage>().hitPoints > 1) {
				transform.root.GetComponent<CapsuleCollider>().enabled = true;
			} else {
				transform.root.GetComponent<AI>().hasHead = false;
				if (GamePrefs._gameState == GamePrefs.GameState.SniperMission) {
					transform.localScale = new Vector3 (0, 0, 0);
				} else {
					transform.localScale = new Vector3 (0, 0, 0);
				}
				transform.root.GetComponent<CapsuleCollider>().enabled = false; 
				GetComponent<CapsuleCollider>().enabled = false;
				GamePrefs.headshotsT ++;
				GamePrefs.headshotsLastMission ++;
				GameObject go = Instantiate (transform.root.GetComponent<CharacterDamage>().blood);
				go.transform.SetParent (transform,false);
			}
			HUDControl.headShoot = true;
			HUDControl.UPDT = true;
		}
	}
    IEnumerator HeadSomething() {
		
		float scale = 1f;
		while (scale <1.5) {
			scale += 0.025f;
			yield return new WaitForSeconds (0.1f);
			transform.localScale = new Vector3 (scale, scale, scale);
		}
		transform.localScale = new Vector3 (0, 0, 0);

	}
}
