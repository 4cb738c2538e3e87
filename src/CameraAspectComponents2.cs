/*
 * Sets the camera's orthographic size once on Awake, starting from DefaultOrthographicSize and
 * replacing it only on screens narrower than the design ratio.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraAspectComponents2: MonoBehaviour
{
    public int MaxDesignHeight = 1136;
    public int MaxDesignWidth = 640;
    public float DesignRatioW = 9f;
    public float DesignRatioH = 16f;
    public float DefaultOrthographicSize = 5f;

    private void Awake()
    {
        GetComponent<Camera>().orthographicSize = DefaultOrthographicSize;

        int width = Screen.width;
        int height = Screen.height;

        // Only screens narrower than 9:16 change the size. For 1080x2340 the size is
        // 2340/1080*640/2 ≈ 693.
        if ((float) width/height < DesignRatioW/DesignRatioH)
        {
            // Orthographic size is half the view height, so this makes exactly MaxDesignWidth
            // world units span the screen width.
            var value = (float) height/width*MaxDesignWidth/2;
            GetComponent<Camera>().backgroundColor = new Color(0, 0, 0, 0.1f);
            GetComponent<Camera>().orthographicSize = value;
        }
    }
}
