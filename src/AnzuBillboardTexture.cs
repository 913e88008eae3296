/*
 * Drives one billboard placement for an AnzuBillboard. Init names the channel and sets the video
 * and interaction flags. Empty, timeout and playback callbacks report one outcome through the
 * owner's completedEvent. After playback starts, a short coroutine decides whether to show the
 * click button, whose OnClick forwards to Interact(0).
 */
using UnityEngine;
using System.Collections;
using LordaRel;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using anzu;

public class AnzuBillboardTexture : AnimatedTexture
{
    public Button clickButton;

    private AnzuBillboard _anzuBillboard;
    private bool eventFired;
    private bool _interactionsAllowed = false;

    public void Init(AnzuBillboard anzuBillboard, string placementTag, bool vidAllowed, bool allowInteraction)
    {
        // The channel name is the active scene name plus "V" when video is allowed and then "I"
        // when interaction is allowed, so scene "Lobby" with both gives "LobbyVI".
        string chanName = SceneManager.GetActiveScene().name;

        if (vidAllowed)
            chanName += "V";

        if (allowInteraction)
            chanName += "I";

        _anzuBillboard = anzuBillboard;
        channelName = chanName;
        channelTags = placementTag;
        allowsVideos = vidAllowed;
        allowsInteractive = allowInteraction;
        _interactionsAllowed = allowInteraction;

        // The button stays hidden until CheckClickable finds the playing content clickable.
        clickButton.gameObject.SetActive(false);
    }


    public override void OnPlacementEmptyEvent(int index)
    {
        base.OnPlacementEmptyEvent(index);


        Debug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$$$ANZU EMPTY");
        NotifyEvent(false);
    }

    public override void OnFallbackTimeoutEvent()
    {
        base.OnFallbackTimeoutEvent();

        Debug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$$$ANZU TIMEOUT");
        NotifyEvent(false);
    }

    public override void OnPlaybackInitiated()
    {
        base.OnPlaybackInitiated();
        NotifyEvent(true);

        if (_interactionsAllowed)
        {
            StartCoroutine(CheckClickable());
        }

        Debug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$$$ANZU PLAYBACK");
    }

    IEnumerator CheckClickable()
    {
        // The check runs 0.1 s of unscaled time after playback begins, and in VR the button is
        // shrunk to 0.7 scale.
        yield return new WaitForSecondsRealtime(0.1f);

        if (CxApi.VR.IsVREnabled())
            clickButton.GetComponent<RectTransform>().localScale = new Vector3(0.7f,0.7f,0.7f);
        else
            clickButton.GetComponent<RectTransform>().localScale = Vector3.one;

        clickButton.gameObject.SetActive(IsClickable());
    }

    void NotifyEvent(bool succes)
    {
        // Only the first outcome reaches the callback, because eventFired is never cleared here; a
        // failure also deactivates the GameObject before the callback runs.
        if (!eventFired)
        {
            eventFired = true;
            
            if (!succes)
                gameObject.SetActive(false);

            _anzuBillboard.completedEvent(succes);
        }
    }

    public void OnClick()
    {
        Interact(0);
    }
}
