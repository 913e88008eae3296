/*
 * Runs the same comparisons as BindingValueCheck, but reads the value fresh from PlayerPrefs under
 * key on every check. valueType chooses which PlayerPrefs getter is used and which constant it is
 * compared with, and the result goes to TriggerActivation.
 */
using UnityEngine;

namespace LordaRel {
	public class PlayerPrefsCheck : CheckBase {
	public enum ValueType {
			IntValue,
			FloatValue,
			StringValue
		}
		public enum NumericCompareType {
			Equals,
			GreaterThen,
			SmallerThen
		}
		
		public enum StringCompareType {
			Equals,
			Contains
		}
		
		public ValueType valueType = ValueType.IntValue;
		public NumericCompareType numericType = NumericCompareType.Equals;
		public StringCompareType stringType = StringCompareType.Equals;

		public int compareInt;
		public float compareFloat;
		public string compareString;

		public string key;

		/// <summary>
		/// These only hold the most recently read stored value, and each check overwrites them.
		/// </summary>
		int bindInt;
		float bindFloat;
		string bindString;

		protected override void CheckCondition() {
			if (valueType == ValueType.IntValue) {
				// When key is absent, Unity returns the default int 0, so a missing key compares
				// as 0.
				bindInt = PlayerPrefs.GetInt (key);
				if (numericType == NumericCompareType.Equals) {
					TriggerActivation (compareInt == bindInt);
				}
				else if (numericType == NumericCompareType.GreaterThen) {
					// GreaterThen is true when the stored value exceeds compareInt.
					TriggerActivation (compareInt < bindInt);
				}
				else {
					TriggerActivation (compareInt > bindInt);
				}
			}
			else if (valueType == ValueType.FloatValue) {
				// A missing key reads as 0f here.
				bindFloat = PlayerPrefs.GetFloat (key);
				if (numericType == NumericCompareType.Equals) {
					TriggerActivation (compareFloat == bindFloat);
				}
				else if (numericType == NumericCompareType.GreaterThen) {
					TriggerActivation (compareFloat < bindFloat);
				}
				else {
					TriggerActivation (compareFloat > bindFloat);
				}
			}
			else {
				bindString = PlayerPrefs.GetString (key);
				if (stringType == StringCompareType.Equals) {
					TriggerActivation (compareString == bindString);
				}
				else {
					// Contains tests whether the stored string holds compareString.
					TriggerActivation (bindString.Contains (compareString));
				}
			}
		}
	}
}
