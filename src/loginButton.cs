/*
 * Keeps the login UI in step with the platform sign-in state. Start launches a coroutine that,
 * after two seconds, polls Social.localUser in an endless loop, toggling the button, alt text and
 * label, and copies the status picture and text from the shared CloudSaver instance whenever its
 * picture changes. Singin hands login and logout to the CloudSaver on the GPGinit object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class loginButton : MonoBehaviour {

	public Text statusTxtSettings;
	public Text statusTxt;
	public RawImage statusImage;
	public GameObject logintAltText; 
	public GameObject achivemetsPanel;
	public Button butLog;
	void Start () {
		StartCoroutine("KeepCheckingStaus");
	}

	public void Singin(){
		GameObject.Find("GPGinit").GetComponent<CloudSaver>().LoginLogout();
	}
	IEnumerator KeepCheckingStaus(){
		yield return new WaitForSeconds(1);
		logintAltText.SetActive(false);


		yield return new WaitForSeconds(1);
		while(true){
			if(Social.localUser.authenticated == true){
				butLog.interactable = false;
				logintAltText.SetActive(false);
				statusTxtSettings.text = "Logout";
			}
			else{
				butLog.interactable = true;
				logintAltText.SetActive(true);
				statusTxtSettings.text = "Login" ;
			}
			// Only a changed picture refreshes the panels and calls oneTime; an unchanged picture
			// waits an extra second, so that pass takes two seconds.
			if(statusImage.texture != CloudSaver.cloudsaverinstance.statusPicture){
				statusImage.texture = CloudSaver.cloudsaverinstance.statusPicture;
				statusTxt.text = CloudSaver.cloudsaverinstance.statusText;
				if(Social.localUser.authenticated == true){
					logintAltText.SetActive(false);
	
					GetComponent<levelHolder>().questsGO.SetActive(true);
					GetComponent<levelHolder>().GooglePanel.SetActive(true);
					achivemetsPanel.GetComponent<LoadGPGachivements>().oneTime();
				}
				else{
					logintAltText.SetActive(true);
					GetComponent<levelHolder>().questsGO.SetActive(false);
					GetComponent<levelHolder>().GooglePanel.SetActive(false);
				}
			}
			else{
				yield return new WaitForSeconds(1);
			}
			yield return new WaitForSeconds(1);
		}
	}
}
