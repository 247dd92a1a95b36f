/*
 * Loads the "_MasterLevel" scene alone ten seconds after starting, unless _cancelIntro stops the
 * timer first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class introControl : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("Intro");
    }
    IEnumerator Intro()
    {
        yield return new WaitForSeconds(10);
        SceneManager.LoadScene("_MasterLevel", LoadSceneMode.Single);
    }

    public void _cancelIntro() { StopAllCoroutines(); }
}
