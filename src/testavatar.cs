/*
 * Downloads an image from urlstring when RefreshS is called and shows it on this GameObject's
 * RawImage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DigitalOpus.MB.Core;
using Facebook.Unity;

public class testavatar : MonoBehaviour
{

    public string avatarurl;
    public Material maththorefresh;
    public Text text;
    public string urlstring;

    public void RefreshS()
    { 
        StartCoroutine(getTexturesByMat(maththorefresh ,urlstring));
    }

    IEnumerator getTexturesByMat(Material mat,string url)
    {
        // LoadImageIntoTexture later resizes this texture to the downloaded image.
        Texture2D tex = new Texture2D(96, 96, TextureFormat.ETC_RGB4, true);
        WWW www = new WWW(url);
        // Checks the download once per frame until it finishes.
        while(!www.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return www;
        // On a failed download, the texture is destroyed and the RawImage keeps its old texture.
        if (!string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(0.25f);
            Destroy(tex);
            www.Dispose();
            yield break;
        }
        www.LoadImageIntoTexture(tex);
        www.Dispose();
        // The true argument rebuilds mipmaps before the upload to the GPU.
        tex.Apply(true);
        GetComponent<RawImage>().texture = tex;

    }

}
