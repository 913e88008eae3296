/*
 * Wraps an Admix placement as a billboard ad provider that reports fill through a one-shot
 * callback. Init picks the video or image placement from the container and subscribes to its load
 * success and failure events. LoadAd stores the callback and starts a coroutine that activates the
 * placement only when the VR state and mode switching disagree. The first load event then invokes
 * the callback and clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Admix.AdmixCore;
using LORDAVIO.Ads.Behaviours;
using UnityEngine;

public class AdMixBillboard : BillboardAdProvider {

    public bool video;
    
    private AdvirObject admixRequest;
    public Action<bool> completedEvent;
    

    /// <summary>
    /// A video provider takes the video placement only when the container allows video. Otherwise
    /// admixRequest can stay null, and Init then returns -1 without subscribing to any events.
    /// </summary>
    public override int Init(BillboardAd container) {

        if(video){
            if(container.allowVideo){
                admixRequest = container.adMixVideo;
            }
        }else{
            admixRequest = container.adMixImage;
        }

        if(admixRequest == null){
            return -1;
        }

        var advir = admixRequest.GetComponent<AdvirObject>();
        advir.PlacementEvents.PlacementLoadSuccess.OnPlacementLoadSuccess.AddListener(OnAdMixLoaded);
        advir.PlacementEvents.PlacementLoadFail.OnPlacementLoadFail.AddListener(OnAdMixFailed);

        gameObject.SetActive(true);
        
        return GetCpmConfig(video ? 10 : 5);
    }

    /// <summary>
    /// Clearing completedEvent makes the report one-shot, so later load events are ignored until
    /// LoadAd sets a new callback. A failure also hides the placement object.
    /// </summary>
    private void OnAdMixFailed(AdvirObject arg0) {
        if(completedEvent != null){
            completedEvent.Invoke(false);
            completedEvent = null;
            Debug.Log("*********************** AM fill = FAILED");
            admixRequest.gameObject.SetActive(false);
        }
    }

    private void OnAdMixLoaded(AdvirObject arg0) {
        if(completedEvent != null){
            completedEvent.Invoke(true);
            completedEvent = null;
            Debug.Log("*********************** AM fill = TRUE");
        }
    }

    void OnAdmixLoaded(object sender, EventArgs e){
    }

	void OnAdmixFailed(object sender, EventArgs e){ 
	}

    public override void LoadAd(Action<bool> completed) {

        completedEvent = completed;

        StartCoroutine(_HandleRequest());

    }

    public override bool IsInteractable() {
        return false;
    }

    public override string GetProviderName() {
         if( video == true){
            return "admixvid";
        }else{
            return "admix";
        }
    }

    /// <summary>
    /// True exactly when IsVREnabled and IsSwitchingMode disagree: VR on and not switching, or VR
    /// off while switching.
    /// </summary>
    private bool IsRequiredMode(){
        if (LordaRel.CxApi.VR.IsVREnabled() && !LordaRel.CxApi.VR.IsSwitchingMode()){
            return true;
        }else if(!LordaRel.CxApi.VR.IsVREnabled() && LordaRel.CxApi.VR.IsSwitchingMode()){
            return true;
        } else {
            return false;
        }
    }

    private IEnumerator _HandleRequest(){

        // On this path the result arrives later, through the load listeners registered in Init.
        if(IsRequiredMode()){

            admixRequest.gameObject.SetActive(true);

            yield return new WaitForEndOfFrame();

        }else {
            completedEvent.Invoke(false);
            completedEvent = null;
        }
    }
}
