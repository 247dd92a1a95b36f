/*
 * Mirrors the static GameSettings values in a settings panel. On enable it writes each multiplier
 * into its InputField as labelled text and sets the toggle from multiple2; the public handlers
 * write user input back.
 */
using UnityEngine;
using UnityEngine.UI;


public class setgame : MonoBehaviour
{

	public InputField zombieMultiplierinput;
	public InputField playerExpMultyplierInput;
	public InputField moneyMultyplierInput;
	public InputField techmultiplierMultyplierInput;
	public Toggle zmulti;

	public void OnEnable ()
	{
		zombieMultiplierinput.text = "Zombie multiplier: " + GameSettings.zombieMultiplier;
		playerExpMultyplierInput.text = "Player experience multiplier: " + GameSettings.playerExpMultiplier;
		moneyMultyplierInput.text = "Money index multiplier: " + GameSettings.indexmultiplier;
		techmultiplierMultyplierInput.text = "tech multiplier: " + GameSettings.techmultiplier;
		if (GameSettings.multiple2) {
			zmulti.isOn = true;
		} else {
			zmulti.isOn = false;
		}
	}

	public  void zombieMultiplier (	string testfield)
	{
		// float.Parse throws on text that is not a plain number, leaving the setting unchanged; on
		// success, the input is echoed to the error log.
		GameSettings.zombieMultiplier = float.Parse (testfield);
		Debug.LogError (testfield);

	}

	public  void playerExpMultiplier (	string testfield)
	{
		GameSettings.playerExpMultiplier= float.Parse (testfield);
		Debug.LogError (testfield);

	}



	public  void indexmultiplier (	string testfield)
	{
		GameSettings.indexmultiplier=float.Parse (testfield);
		Debug.LogError (testfield);

	}

	public  void weponmult (	string testfield)
	{
		GameSettings.techmultiplier=float.Parse (testfield);
		Debug.LogError (testfield);

	}






	/// <summary>
	/// Copies the toggle state into GameSettings.multiple2, the reverse of what OnEnable does.
	/// </summary>
	public void hitpoints2 ()
	{
		if (zmulti.isOn) {
			GameSettings.multiple2 = true;
		} else {
			GameSettings.multiple2 = false;
		}
	}
}
