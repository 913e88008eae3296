using LordaRel;
using LORDAVIO.Ads.Behaviours;
using UnityEngine;
using Xunit;

public class BillboardAdTests : SceneTest {
    private OmniVirtBillboard OmniVirt(BillboardAd billboard) {
        var provider = Add<OmniVirtBillboard>("OmniVirt", billboard.gameObject);
        provider.renderPlane = Make("Plane");
        return provider;
    }

    [Fact]
    public void OmniVirtProviderFillsTheBillboard() {
        Init(new BuildProfile { omnivirtBillboard = "1001" });
        var billboard = Add<BillboardAd>("Billboard");
        var provider = OmniVirt(billboard);
        billboard.providers = new BillboardAdProvider[] { provider };
        bool ready = false;
        billboard.OnAdReady.AddListener(() => ready = true);
        billboard.gameObject.SetActive(true);
        Run(1);
        Assert.True(ready);
        Assert.True(provider.gameObject.activeSelf);
        Assert.Contains("Billboard filled by omnivirt", output.ToString());
    }
}
