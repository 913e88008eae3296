/*
 * Turns a mouse press that raycasts onto this object into an interaction on the attached
 * AnimatedTexture, either at once or after a hold, with an optional fill spinner. Update starts
 * the hold on press and, while waiting, tracks fill progress and ends the hold on release, on
 * moving off the object or on completion.
 */
using UnityEngine;
using UnityEngine.UI;
using anzu;

public class InteractWhenClicked : MonoBehaviour
{
	public float clickDuration;
	public GameObject clickSpinner;
	public bool spinnerWaitForButtonUp;

	private enum ClickState
	{
		CS__IDLE,
		CS__WAIT_RELEASE
	}

	private ClickState clickState;
	private Image fillObjectImage;
	private float fillStartTime;
	private AnimatedTexture animatedTexture;

	private void Awake ()
	{
		if (this.clickSpinner != null)
		{
			this.clickSpinner.SetActive (false);
			this.fillObjectImage = this.clickSpinner.GetComponent<Image> ();
		}

		this.animatedTexture = GetComponent<AnimatedTexture> ();
	}

	private void DoInteract ()
	{
		Debug.Log ("You clicked the ad...");

		this.animatedTexture.Interact (0);
	}

	private void Update ()
	{
		if (this.animatedTexture.IsClickable() && Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit, 100.0f) && hit.collider.gameObject == gameObject)
			{
				// With zero duration and no wait for release, the press alone triggers; otherwise
				// the hold state starts.
				if (this.clickDuration == 0.0f && !this.spinnerWaitForButtonUp)
				{
					DoInteract();
				}
				else
				{
					this.fillStartTime = Time.time;
					this.clickState = ClickState.CS__WAIT_RELEASE;
					if (this.fillObjectImage != null)
						this.fillObjectImage.fillAmount = 0.0f;
					if (this.clickSpinner != null)
						this.clickSpinner.SetActive (true);
				}
			}
		}

		if (this.clickState == ClickState.CS__WAIT_RELEASE)
		{
			// Progress is elapsed time over clickDuration, capped at 1; for example, 0.5 s into a
			// 2 s hold gives 0.25, and a zero duration counts as full at once.
			float fillAmount = this.clickDuration == 0.0f ? 1.0f : Mathf.Min (1.0f, (Time.time - this.fillStartTime) / this.clickDuration);
			if (this.fillObjectImage != null)
				this.fillObjectImage.fillAmount = fillAmount;
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			bool finish = false;
			
			if (Physics.Raycast(ray, out hit, 100.0f))
			{
				if(hit.collider.gameObject == gameObject)
				{
					if(Input.GetMouseButtonUp(0))
					{
						// Releasing before the fill completes ends the hold without interacting.
						if (fillAmount == 1.0f)
							DoInteract ();

						finish = true;
					}
					else if(!this.spinnerWaitForButtonUp && fillAmount == 1.0f)
					{
						DoInteract();
						finish = true;
					}
				}
				else
				{
					// Moving the pointer off this object, or onto nothing, cancels the hold.
					finish = true;
				}
			}
			else
			{
				finish = true;
			}

			if (finish)
			{
				this.clickState = ClickState.CS__IDLE;
				if (this.clickSpinner != null)
					this.clickSpinner.SetActive (false);
			}
		}
	}
}
