/*
 * Adapts a billboard texture component on the same GameObject into a BillboardAdProvider. Init
 * configures the texture from the container and returns the billboard CPM config. LoadAd stores
 * the completion callback and activates the object. The texture later reports the load outcome
 * through completedEvent.
 */
using System;
using UnityEngine;
using LORDAVIO.Ads;
using LORDAVIO.Ads.Behaviours;
/// Provider for admediation modules


public class AnzuBillboard : BillboardAdProvider
{
    private AnzuBillboardTexture anzuBillboardTexture;
    public Action<bool> completedEvent;
    private bool _interactable = true;

    public override int Init(BillboardAd container)
    {
        // Without an app key the provider returns -1 and skips all texture setup.
        if (string.IsNullOrEmpty(LordaRel.CxApi.Settings.BuildProfile.anzuAppKey))
        {
            return -1;
        }

        anzuBillboardTexture = GetComponent<AnzuBillboardTexture>();
        anzuBillboardTexture.Init(this, container.placementTag, container.allowVideo, container.allowInteraction);
        _interactable = container.allowInteraction;
        return GetCpmConfig(Format.BILLBOARD);
    }

    public override void LoadAd(Action<bool> completed)
    {
        completedEvent = completed;
        gameObject.SetActive(true);
    }

    public override bool IsInteractable()
    {
        return _interactable && anzuBillboardTexture.IsClickable();
    }

    public override string GetProviderName()
    {
        return "anzu";
    }
}
