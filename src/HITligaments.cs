/*
 * Turns a limb collider into a hit zone on a non-boss character, and tags every part not flagged
 * as spine HeadShoot. A hit on a living owner either wakes an AI that is playing dead or damages
 * the owner. It then attaches a blood effect and, unless the part is the spine, shrinks it to zero
 * scale.
 */
using UnityEngine;
using System.Collections;
[RequireComponent(typeof(CapsuleCollider))]
public class HITligaments : MonoBehaviour {
    public bool legs;
    public bool spine;

    // Use this for initialization
    void Start () {
        if (transform.root.GetComponent<bossControll>()){
            Destroy(this);
        }
        if (!spine){
            gameObject.tag = "HeadShoot";
        }
    }
    public void ApplyDamage (float damage) {
		if(transform.root.GetComponent<CharacterDamage>().hitPoints > 1){
			if (transform.root.GetComponent<AI> ().PlayDead) {
				transform.root.GetComponent<AI>().awakeFromDead();
				return;
			}
			float actualDamage =damage;
            // Both branches pass a quarter of the owner's current hit points as damage. Example:
            // at 400 hit points the owner takes 100. Leg hits also switch the AI to crawling.
            if (!legs)
            {
                actualDamage = transform.root.GetComponent<CharacterDamage>().hitPoints * Random.Range(0.2f, 1.8f) + 20000;
                transform.root.GetComponent<CharacterDamage>().ApplyDamage(transform.root.GetComponent<CharacterDamage>().hitPoints*0.25f, Vector3.zero, Vector3.zero, transform, true, false);
            }
            else
            {
                transform.root.GetComponent<CharacterDamage>().ApplyDamage(transform.root.GetComponent<CharacterDamage>().hitPoints * 0.25f, Vector3.zero, Vector3.zero, transform, true, false);
                transform.root.GetComponent<AI>().crawlingEnable();
            }
            GameObject go = Instantiate (transform.root.GetComponent<CharacterDamage>().blood);
			go.transform.SetParent (transform,false);

			if (GamePrefs._gameState == GamePrefs.GameState.SniperMission) {
				if (!spine) {
					transform.localScale = new Vector3 (0, 0, 0);
				}
			} else {
				if (!spine) {
					transform.localScale = new Vector3 (0, 0, 0);
				}
			}
		}
       
    }
	/// <summary>
	/// Grows the part by 0.25 every 0.1 seconds, from 1 to 1.25 to 1.5, then hides it at zero
	/// scale.
	/// </summary>
	IEnumerator HeadSomething() {
		
		float scale = 1f;
		while (scale <1.5) {
			scale += 0.25f;
			yield return new WaitForSeconds (0.1f);
			transform.localScale = new Vector3 (scale, scale, scale);
		}
		transform.localScale = new Vector3 (0, 0, 0);

	}
}
