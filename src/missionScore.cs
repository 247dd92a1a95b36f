/*
 * Each time the object is enabled, it waits twenty seconds and then invokes buton_'s click
 * handlers as if pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class missionScore : MonoBehaviour {

	public Button buton_;

	void OnEnable(){
		StartCoroutine("buttstart");
	}
	IEnumerator buttstart(){
	
		yield return new WaitForSeconds(20);
		buton_.onClick.Invoke();
	}
}
