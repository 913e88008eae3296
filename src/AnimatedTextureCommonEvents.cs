/*
 * Extends anzu.AnimatedTexture to drive example UI and camera effects from placement callbacks,
 * with each override calling its base handler first. Impression and playback progress values are
 * copied into sliders. Fallback, empty, playback and error events pick a background color through
 * FadeToColor, which Update then blends into the camera background each frame. Playback start also
 * turns on a camera move toward the object that continues while the object's projected mesh
 * corners stay inside zoomRect. Start measures zoomRect from the UI and picks a camera before any
 * of this can run.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class AnimatedTextureCommonEvents : anzu.AnimatedTexture
{

	[Header("Anzu Texture Common Events Example:")]
	public Slider progressSlider;
	public Slider impressionSlider;
	public GameObject zoomArea;


	public Canvas canvas;


	public Color playbackBackground;
	public Color errorBackground;
	public Color emptyBackground;
	public Color fallbackBackground;

	public float backgroundFadeTime = 1f;

	public float cameraZoomSpeed = 3f;
	public Camera activeCamera; 

	private Color targetColor;
	/// <summary>
	/// A value of -1 means no fade has started, and Update skips the fade while it is negative.
	/// Once FadeToColor sets it to 0 it is never set back to -1, so Update keeps lerping toward
	/// targetColor on every frame after that.
	/// </summary>
	private float sinceFadeStarted = -1;

	private bool shouldAnimateZoom;
	private Rect zoomRect;


	public override void OnInterstitialEvent (bool isShowing, int index)
	{
		base.OnInterstitialEvent (isShowing, index);

	}

	public override void OnPlacementImpressionEvent (int index)
	{
		base.OnPlacementImpressionEvent (index);

	}

	public override void OnPlacementImpressionProgressEvent (int index, float fullness)
	{
		base.OnPlacementImpressionProgressEvent (index, fullness);
		// The fullness value goes straight into the slider, and the slider is shown on the first
		// progress event because Start hid it.
		impressionSlider.value = fullness;
		impressionSlider.gameObject.SetActive (true);
	}

	public override void OnPlaybackProgressEvent (int index, float fullness)
	{
		base.OnPlaybackProgressEvent (index, fullness);

		if (progressSlider != null) {
			progressSlider.value = fullness;
		}
	}

	public override void OnFallbackTimeoutEvent ()
	{
		base.OnFallbackTimeoutEvent ();

		FadeToColor (fallbackBackground);
	}

	public override void OnPlacementEmptyEvent (int index)
	{
		base.OnPlacementEmptyEvent (index);
		// Hides the impression slider again when the placement reports empty.
		impressionSlider.gameObject.SetActive (false);
		FadeToColor (emptyBackground);
	}

	public override void OnPlaybackInitiated ()
	{
		base.OnPlaybackInitiated ();

		FadeToColor (playbackBackground);
		shouldAnimateZoom = true;

	}

	public override void OnPlaybackError ()
	{
		base.OnPlaybackError ();

		FadeToColor (errorBackground);

	}

	void Start ()
	{
		//Turn off the unity mesh renderer, test that the catch-all fallback works!
		GetComponent<Renderer> ().enabled = false;
		impressionSlider.gameObject.SetActive (false);

		// The canvas rect in pixels gives the origin that zoomRect is shifted by below.
		var anzuAreaInPixels = RectTransformUtility.PixelAdjustRect (canvas.GetComponent<RectTransform> (), canvas);

		zoomRect = RectTransformUtility.PixelAdjustRect (zoomArea.GetComponent<RectTransform> (), canvas);
		// Moves zoomRect so it is measured from the canvas's lower-left corner, matching the
		// screen coordinates WorldToScreenPoint returns. For example, a canvas min of (-400,-300)
		// and a zoom area centered at (0,0) give a center of (400,300).
		zoomRect.center -= anzuAreaInPixels.min;

		// The zoom area is only measured for its rect, so it is hidden once zoomRect is known.
		zoomArea.SetActive (false);

		if (activeCamera == null) {
			// anzu.AnzuUnity has a helper function that retrieves the editors game view camera and has built in error checking. 
			// each part easily accesible in case you are in non-edit mode, or have a stored reference. 
			activeCamera = anzu.AnzuUnity.gameViewCamera;
			
			if (activeCamera == null) {
				activeCamera = Camera.current;
			}
			
			if (activeCamera == null) {
				activeCamera = Camera.main;
			}

		}
	}

	void Update ()
	{
		//This is an extremly basic, non best-practice color fade and zoom, only here as an example
		if (activeCamera != null) {
			if (sinceFadeStarted >= 0) {
				sinceFadeStarted += Time.deltaTime;
				// The blend factor grows with elapsed time over backgroundFadeTime. With a fade
				// time of 1, the factor is 0.5 after half a second, and from one second on it is
				// clamped to 1, so the color reaches the target. Because each step starts from the
				// current color, the change is faster than linear.
				activeCamera.backgroundColor = Color.Lerp (activeCamera.backgroundColor, targetColor, sinceFadeStarted / backgroundFadeTime);
			}

			if (shouldAnimateZoom) {
				// Takes the mesh's local bounds corners into world space, then projects them to
				// screen pixels so they can be tested against zoomRect.
				var bounds = GetComponent<MeshFilter> ().mesh.bounds;
				Vector3 min = transform.TransformPoint (bounds.min);
				Vector3 max = transform.TransformPoint (bounds.max);

				Vector2 minCamSpace = activeCamera.WorldToScreenPoint (min);
				Vector2 maxCamSpace = activeCamera.WorldToScreenPoint (max);

				Debug.DrawLine (min, max, Color.red, 1f, false);

				// The camera moves toward the object's x and z at y 0, at cameraZoomSpeed units
				// per second. When either corner leaves zoomRect, zooming turns off until the next
				// OnPlaybackInitiated.
				if (zoomRect.Contains (minCamSpace ) && zoomRect.Contains (maxCamSpace )) {
					activeCamera.transform.localPosition = Vector3.MoveTowards (activeCamera.transform.localPosition, 
						new Vector3 (transform.localPosition.x, 0, transform.localPosition.z), Time.deltaTime * cameraZoomSpeed);

				} else {
					shouldAnimateZoom = false;
				}
			}
		}
	}


	private void FadeToColor (Color target)
	{
		targetColor = target;
		// Restarting the elapsed time at 0 begins a new blend from whatever color the camera has
		// now.
		sinceFadeStarted = 0;
	}
}
