// Stand-in for the ScreenshotManager save-to-gallery plug-in: reads the (blank) screen at the end of
// the frame and writes it as <Engine.DataPath>/<albumName>/<fileName>-<n>.png, n the first free number.
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static event System.Action ScreenshotFinishedSaving;

    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        yield return new WaitForEndOfFrame();
        int width = Screen.width, height = Screen.height;
        var texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();
        byte[] png = texture.EncodeToPNG();
        Object.Destroy(texture);
        string folder = Path.Combine(Engine.DataPath, albumName);
        Directory.CreateDirectory(folder);
        int n = 1;
        string path;
        while (File.Exists(path = Path.Combine(folder, fileName + "-" + n + ".png"))) n++;
        File.WriteAllBytes(path, png);
        if (callback) ScreenshotFinishedSaving?.Invoke();
    }

    internal static void ClearSubscribers() => ScreenshotFinishedSaving = null;
}
