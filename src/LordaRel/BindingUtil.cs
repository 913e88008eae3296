/*
 * Delivers a value to a target object. If the target has a Text component, the value is shown as
 * text. Otherwise the value is sent by method name to any component on the target that handles it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LordaRel
{
    /// <summary>
    /// Data bindings between UI view controllers.
    /// </summary>
    public class BindingUtil : ScriptableObject
    {
        public static void UpdateBindValue(float val, GameObject bindWith)
        {
            Text tex = bindWith.GetComponent<Text>();
            if (tex)
            {
                // Concatenating with an empty string formats the number with its default string
                // conversion.
                tex.text = "" + val;
            }
            else
            {
                // This name must exactly match the handler name used by the receiver classes.
                // Because no receiver is required, a mismatched name fails silently.
                bindWith.SendMessage("UpdateFloatBindValue", val, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static void UpdateBindValue(int val, GameObject bindWith)
        {
            Text tex = bindWith.GetComponent<Text>();
            if (tex)
            {
                tex.text = "" + val;
            }
            else
            {
                bindWith.SendMessage("UpdateIntBindValue", val, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static void UpdateBindValue(string val, GameObject bindWith)
        {
            Text tex = bindWith.GetComponent<Text>();
            if (tex)
            {
                tex.text = val;
            }
            else
            {
                bindWith.SendMessage("UpdateStringBindValue", val, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
