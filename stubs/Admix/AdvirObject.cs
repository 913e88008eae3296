// Stand-in for the Admix ad SDK (not the SDK itself): a placement that reports a load success when
// it starts, or a load failure when AdvirObject.fill is off.
using UnityEngine;
using UnityEngine.Events;

namespace Admix.AdmixCore {
    public class AdvirObject : MonoBehaviour {
        public static bool fill = true;

        public Events PlacementEvents = new Events();

        public class Events {
            public LoadSuccess PlacementLoadSuccess = new LoadSuccess();
            public LoadFail PlacementLoadFail = new LoadFail();
        }

        public class LoadSuccess {
            public UnityEvent<AdvirObject> OnPlacementLoadSuccess = new UnityEvent<AdvirObject>();
        }

        public class LoadFail {
            public UnityEvent<AdvirObject> OnPlacementLoadFail = new UnityEvent<AdvirObject>();
        }

        private void Start() {
            if (fill) PlacementEvents.PlacementLoadSuccess.OnPlacementLoadSuccess.Invoke(this);
            else PlacementEvents.PlacementLoadFail.OnPlacementLoadFail.Invoke(this);
        }
    }
}
