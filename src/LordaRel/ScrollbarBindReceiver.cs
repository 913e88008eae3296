/*
 * Applies bound numbers to a scrollbar, writing either its handle size or its value depending on
 * applyValueToSize. Text values are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LordaRel
{
    /// <summary>
    /// A scroll bar receiver.
    /// </summary>
    [RequireComponent(typeof(Scrollbar))]
    public class ScrollbarBindReceiver : MonoBehaviour, IBindingReceiver
    {
        private Scrollbar _sb;

        public bool applyValueToSize;

        void Awake()
        {
            _sb = GetComponent<Scrollbar>();
        }

        void Update()
        {
        }

        public void UpdateIntBindValue(int val)
        {
            if (applyValueToSize)
            {
                // Integer values arrive as whole numbers, so of the scrollbar's 0–1 range only the
                // two ends can be reached this way.
                _sb.size = val;
            }
            else
            {
                _sb.value = val;
            }
        }

        public void UpdateFloatBindValue(float val)
        {
            if (applyValueToSize)
            {
                _sb.size = val;
            }
            else
            {
                _sb.value = val;
            }
        }

        public void UpdateStringBindValue(string val)
        {
        }
    }
}
