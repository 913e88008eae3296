/*
 * Stores the most recent bound value in inspector-visible fields and converts numbers into all
 * three forms.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LordaRel
{
    /// <summary>
    /// Simple value receiver.
    /// </summary>
    public class ValueReceiver : MonoBehaviour, IBindingReceiver
    {
        public float floatVal;

        public int intValue;

        public string stringValue;

        public void UpdateIntBindValue(int val)
        {
            intValue = val;
            floatVal = val;
            stringValue = "" + val;
        }

        public void UpdateFloatBindValue(float val)
        {
            // The cast truncates toward zero, so 2.9 stores 2 and -2.9 stores -2.
            intValue = (int)val;
            floatVal = val;
            stringValue = "" + val;
        }

        public void UpdateStringBindValue(string val)
        {
            // Strings leave the numeric fields at their previous values.
            stringValue = "" + val;
        }
    }
}
