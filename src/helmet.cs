/*
 * Takes hits on an enemy's head until its counter runs out, then drops off as a physics object.
 * Each hit plays an impact sound and lowers damageCount. While the helmet is attached, each hit
 * also triggers the owner's hit reaction if the owner is alive. Once the count falls below zero,
 * or a backup weapon is in use, a tenth of the damage reaches the owner and the helmet unparents.
 * Four seconds later it is destroyed and a Play Games event is incremented.
 */
using UnityEngine;

public class helmet : MonoBehaviour {
	private bool detach;
	public int damageCount = 1;
    private AudioSource imapct;
    // Use this for initialization
    void Start () {
        this.GetComponent<Rigidbody>().isKinematic = true;
        imapct = GetComponent<AudioSource>();
	}
	public void ApplyDamage (float damage) {
        imapct.pitch = Random.Range(1f, 1.11f);
        imapct.PlayDelayed(0.25f);
        damageCount--;
		if (!detach) {
			if (transform.root.GetComponent<CharacterDamage> ().hitPoints > 1) {
				this.GetComponent<SphereCollider> ().enabled = true;
				transform.root.GetComponent<AI> ().getHit ();
			} else {
				this.GetComponent<SphereCollider> ().enabled = false;
			}
			// Example: with damageCount 3, the fourth hit takes the count to -1 and detaches the
			// helmet.
			if (damageCount < 0 || GamePrefs.backupWeapon) {
				transform.root.GetComponent<CharacterDamage>().ApplyDamage(damage/10,transform.position,transform.position ,Camera.main.transform,true,false);
				this.GetComponent<Rigidbody>().isKinematic = false;
				this.GetComponent<Rigidbody>().useGravity = true;
				transform.parent = null;
				detach = true;
                GetComponent<AudioSource>().Play();
                Invoke("LateDestroy", 4f);
			}
		}
	}
	void LateDestroy(){
		Destroy(gameObject);
        GPGinit.incrementQuest("YOUR_HELMET_EVENT_ID", 1);
	}
}
