/*
 * Tests for bindings and two small scene scripts. A BindSourceBase subclass pushes a value each
 * frame to a target object, where an image fill receiver eases toward it.
 * BindingUtil.UpdateBindValue is also called directly on Text, ValueReceiver and Scrollbar
 * objects. cameraswitch and control are driven through their methods and key input.
 */
using LordaRel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BindingTests : SceneTest {
    private class Source : BindSourceBase {
        public GameObject target;
        public float value;

        /// <summary>
        /// Forwards the single value to the target each time the base class asks.
        /// </summary>
        protected override void UpdateBindValues() {
            UpdateBindValue(value, target);
        }
    }

    [Fact]
    public void ABindSourcePushesItsValueEachFrameAndTheImageFillEasesTowardIt() {
        var image = Add<Image>("Fill");
        image.fillAmount = 0;
        image.gameObject.AddComponent<ImageFillBindReceiver>();
        var source = Add<Source>("Source");
        source.target = image.gameObject;
        source.value = 1;
        image.gameObject.SetActive(true);
        source.gameObject.SetActive(true);
        Run(2);
        // Two frames take the fill from 0 to about 0.3 toward 1, so it eases rather than jumps.
        // Thirty more frames bring it within 0.01 of 1.
        Assert.Equal(0.3, image.fillAmount, 3);
        Run(30);
        Assert.InRange(image.fillAmount, 0.99f, 1);
    }

    [Fact]
    public void BindingsWriteIntoATextElseSendTheValueToTheReceivers() {
        var text = Add<Text>("Text");
        BindingUtil.UpdateBindValue(2.5f, text.gameObject);
        Assert.Equal("2.5", text.text);
        var values = Add<ValueReceiver>("Values");
        BindingUtil.UpdateBindValue(2.5f, values.gameObject);
        BindingUtil.UpdateBindValue("gold", values.gameObject);
        // One float of 2.5 sets intValue to 2 and floatVal to 2.5, and a string goes to
        // stringValue.
        Assert.Equal(2, values.intValue);
        Assert.Equal(2.5f, values.floatVal);
        Assert.Equal("gold", values.stringValue);
        var bar = Add<Scrollbar>("Bar");
        var receiver = bar.gameObject.AddComponent<ScrollbarBindReceiver>();
        bar.gameObject.SetActive(true);
        BindingUtil.UpdateBindValue(0.5f, bar.gameObject);
        // The first value goes to bar.value. Once applyValueToSize is on, the next value goes to
        // size instead, leaving value at 0.5.
        receiver.applyValueToSize = true;
        BindingUtil.UpdateBindValue(1, bar.gameObject);
        Assert.Equal(0.5f, bar.value);
        Assert.Equal(1, bar.size);
    }

    [Fact]
    public void CameraSwitchEnablesOneCameraAndDisablesTheOther() {
        var first = Add<Camera>("First");
        var second = Add<Camera>("Second");
        var cameras = Add<cameraswitch>("Switch");
        cameras.cams = new[] { first, second };
        first.gameObject.SetActive(true);
        second.gameObject.SetActive(true);
        cameras.camOneMove();
        Assert.Same(second, Camera.main);
        Assert.False(first.enabled);
        cameras.camMainMove();
        Assert.Same(first, Camera.main);
        Assert.False(second.enabled);
    }

    [Fact]
    public void ControlKeysSetTheAnimatorTriggers() {
        var door = Add<Animator>("Door");
        door.gameObject.AddComponent<control>();
        door.gameObject.SetActive(true);
        Run(1);
        // Keys are read on the following frame: 1 fires the open trigger and 2 fires close, each
        // printed as its own line.
        Input.SetKey(KeyCode.Alpha1, true);
        Run(1);
        Assert.EndsWith("Door: trigger open" + System.Environment.NewLine, output.ToString());
        Input.SetKey(KeyCode.Alpha2, true);
        Run(1);
        Assert.EndsWith("open" + System.Environment.NewLine + "Door: trigger close" + System.Environment.NewLine, output.ToString());
    }
}
