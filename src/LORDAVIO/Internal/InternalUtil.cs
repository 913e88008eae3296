using UnityEngine;

namespace LORDAVIO.Internal
{
    /// <summary>
    /// Runs the coroutines of the static APIs on one behaviour that is made once and kept.
    /// </summary>
    public class InternalUtil : MonoBehaviour
    {
        private static InternalUtil _runtimeBehaviour;

        public static MonoBehaviour GetRuntimeBehaviour()
        {
            if (_runtimeBehaviour == null)
            {
                _runtimeBehaviour = new GameObject("cxRuntime").AddComponent<InternalUtil>();
            }

            return _runtimeBehaviour;
        }
    }
}
