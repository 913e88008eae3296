/*
 * Runs once per frame so that subclasses can push their current values to bound objects through
 * the shared binding routine.
 */
using UnityEngine;

namespace LordaRel
{
    /// <summary>
    /// Base class for data bindings.
    /// </summary>
    public class BindSourceBase : MonoBehaviour
    {
        void Update()
        {
            UpdateBindValues();
        }

        /// <summary>
        /// Empty by default. Override it to call the helpers below for each bound object every
        /// frame.
        /// </summary>
        protected virtual void UpdateBindValues()
        {
        }

        protected void UpdateBindValue(float val, GameObject bindWith)
        {
            BindingUtil.UpdateBindValue(val, bindWith);
        }

        protected void UpdateBindValue(int val, GameObject bindWith)
        {
            BindingUtil.UpdateBindValue(val, bindWith);
        }

        protected void UpdateBindValue(string val, GameObject bindWith)
        {
            BindingUtil.UpdateBindValue(val, bindWith);
        }
    }
}
