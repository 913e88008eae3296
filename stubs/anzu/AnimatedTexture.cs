// Stand-in for the anzu ad SDK (not the SDK itself): a placement that plays a ten-second ad, or
// reports an empty placement when AnzuUnity.fill is off. It uses LateUpdate because the game's
// subclasses declare Start and Update.
using UnityEngine;

namespace anzu {
    public static class AnzuUnity {
        public static Camera gameViewCamera = null;
        public static bool fill = true;
    }

    public class AnimatedTexture : MonoBehaviour {
        private const float PlaybackSeconds = 10;

        public string channelName;
        public string channelTags;
        public bool allowsVideos;
        public bool allowsInteractive;

        private bool requested, playing, impressed;
        private float played;

        public virtual void OnInterstitialEvent(bool isShowing, int index) { }
        public virtual void OnPlacementImpressionEvent(int index) { }
        public virtual void OnPlacementImpressionProgressEvent(int index, float fullness) { }
        public virtual void OnPlaybackProgressEvent(int index, float fullness) { }
        public virtual void OnFallbackTimeoutEvent() { }
        public virtual void OnPlacementEmptyEvent(int index) { }
        public virtual void OnPlaybackInitiated() { }
        public virtual void OnPlaybackError() { }

        public bool IsClickable() {
            return playing && allowsInteractive;
        }

        public void Interact(int index) {
            Debug.Log("anzu: ad " + channelName + " opened");
        }

        private void LateUpdate() {
            if (!requested) {
                requested = true;
                playing = AnzuUnity.fill;
                if (playing) OnPlaybackInitiated();
                else OnPlacementEmptyEvent(0);
                return;
            }
            if (!playing || impressed) return;
            played = Mathf.Min(PlaybackSeconds, played + Time.deltaTime);
            OnPlaybackProgressEvent(0, played / PlaybackSeconds);
            OnPlacementImpressionProgressEvent(0, played / PlaybackSeconds);
            if (played < PlaybackSeconds) return;
            impressed = true;
            OnPlacementImpressionEvent(0);
        }
    }
}
