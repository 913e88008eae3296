/*
 * Adapts an OmniVirt billboard ad to the billboard provider interface. Init builds the ad from a
 * numeric id in the build profile, subscribes to its status changes and places a copy of the
 * render plane under this object. LoadAd stores the callback, subscribes again and loads the ad into
 * that plane. The first Fetched or Error status reports true or false, unsubscribes and drops the
 * callback.
 */
using System;
using LORDAVIO.Ads.Behaviours;
using LordaRel;
using OmniVirt;
using UnityEngine;

public class OmniVirtBillboard : BillboardAdProvider {

    public GameObject renderPlane;
    
    private OmniVirt.BillboardAd omniVirtBillboard;

    public Action<bool> completedEvent;    

    public override int Init(LORDAVIO.Ads.Behaviours.BillboardAd container) {
        
        var id = 0;
        // An empty or non-numeric id returns -1 and leaves the ad null, so LoadAd later does
        // nothing.
        if(!string.IsNullOrEmpty(CxApi.Settings.BuildProfile.omnivirtBillboard) && int.TryParse(CxApi.Settings.BuildProfile.omnivirtBillboard, out id)){

            omniVirtBillboard = new OmniVirt.BillboardAd(id);
            omniVirtBillboard.AdStatusChanged += OnStateChange;

                //somehow the plane scale is broken....below seems to fix it.
            renderPlane = UnityEngine.Object.Instantiate<GameObject>(renderPlane, this.transform);
            renderPlane.transform.localPosition = Vector3.zero;
            renderPlane.transform.localEulerAngles = new Vector3(0,180,0);
            renderPlane.transform.localScale = new Vector3(5f,5f,5f);
        
            return GetCpmConfig(3);
        }else {
            return -1;
        }   

        
    }

    /// <summary>
    /// Statuses other than Fetched and Error are ignored and keep the subscription.
    /// </summary>
    private void OnStateChange() {

        if(omniVirtBillboard.adState == AdState.Fetched){
            // reset state to avoid mulitple registerd events to billboard.
            omniVirtBillboard.AdStatusChanged -= OnStateChange;

            if(completedEvent != null){
                completedEvent(true);
            }
            completedEvent = null;
            
        } else if(omniVirtBillboard.adState == AdState.Error){
            omniVirtBillboard.AdStatusChanged -= OnStateChange;

            if(completedEvent != null){
                completedEvent(false);
            }
            completedEvent = null;
            gameObject.SetActive(false);
        }
    }

    public override void LoadAd(Action<bool> completed) {
        if(omniVirtBillboard != null){
            gameObject.SetActive(true);
            // Stored before calling LoadAd, so a status change raised during that call still finds
            // the callback.
            completedEvent = completed;
            // The first Fetched or Error status unsubscribed; removed first so it is never doubled.
            omniVirtBillboard.AdStatusChanged -= OnStateChange;
            omniVirtBillboard.AdStatusChanged += OnStateChange;
            omniVirtBillboard.LoadAd(renderPlane);
        }
    }

    public override bool IsInteractable() {
        return false; // Never allow the player to interact with this ad.
    }

    public override string GetProviderName() {
        return "omnivirt";
    }
}
