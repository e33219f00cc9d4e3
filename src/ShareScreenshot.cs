using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShareScreenshot : MonoBehaviour {
	
	
	public virtual void Start () {
		StartCoroutine(UploadPNG());
	}
	
	/// <summary>
	/// Reading pixels after WaitForEndOfFrame captures the fully rendered screen. The texture is
	/// destroyed right after encoding, so only the PNG bytes go into the form.
	/// </summary>
	public virtual IEnumerator UploadPNG() {
    yield return new WaitForEndOfFrame();
     
    // We should only read the screen after all rendering is complete
    
	
	// Create a texture the size of the screen, RGB24 format
    int width = Screen.width;
    int height = Screen.height;
    Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
	// Read screen contents into the texture
    tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
    tex.Apply();
     
    // Encode texture into PNG
    byte[] bytes = tex.EncodeToPNG();
    Destroy(tex);
     
    // Create a Web Form
    WWWForm form = new WWWForm();
    form.AddField ("frameCount", Time.frameCount.ToString());
    form.AddBinaryData("fileUpload", bytes);
     
	WWW w = new WWW ("http://localhost/cgi-bin/env.cgi?post", form); 
    // The upload result is only logged; a failed request prints its error and is not retried.
    yield return w;
    
    
    if (w.error != null)
        print (w.error);
    else
        print ("Finished Uploading Screenshot");
	
	
}
}
