using UnityEngine;

public static class Util
{
    /// <summary>
    /// Captures the screen into a file named by the time.
    /// </summary>
    public static void CaptureScreenShot()
    {
        ScreenCapture.CaptureScreenshot("Screenshot_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
    }
}
