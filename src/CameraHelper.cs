/*
 * Fits an orthographic camera on each screen resize so a width by height design area with
 * half-height cameraHeight stays in view, enlarging the view on screens narrower than the design.
 * With toBottom, the spare height goes above the design area. The spare height's share of the
 * screen height is stored in the static bannerPixelsPercent.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraHelper : ScreenSizeListener
{
	public bool toBottom;
	public int width = 1280;
	public int height = 720;
	public int cameraHeight = 9;
	public static float bannerPixelsPercent = 0;
    
	protected override void OnResize()
	{
		UpdateCameraSize();
		UpdateCameraPosition();
        bannerPixelsPercent = 100f * GetBannerPixelHeight() / Screen.height;
	}
    
	private void UpdateCameraPosition()
	{
		if (toBottom)
		{
			float extraHeight = camera.orthographicSize - cameraHeight;
			camera.transform.localPosition = new Vector3(0, extraHeight, -10);
		}
		else
		{
			camera.transform.localPosition = new Vector3(0, 0, -10);
		}
	}
    
	private void UpdateCameraSize()
	{
		
		float videoRatio = (float)width / (float)height;
		float screenRatio = (float) Screen.width / (float) Screen.height;
		float s;
		if (videoRatio > screenRatio)
		{
			// Example: 1280x720 on a 4:3 screen gives 9 / 1.333 * 1.778 = 12, leaving 6 spare
			// units of 24 in view, which is 25 percent of screen height.
			s = cameraHeight / screenRatio * videoRatio;
		}
		else
		{
			s = cameraHeight;
		}
		camera.rect = new Rect(0, 0, 1, 1);
		camera.orthographicSize = s;
	}
    
	private float GetBannerPixelHeight()
	{
		float size = camera.orthographicSize;
		float extraHeight = size - cameraHeight;
		float pixelsPerUnit = Screen.height / size;
		return extraHeight * pixelsPerUnit;
	}
}
