/*
 * Compares a value pushed in through the Update*BindValue methods against a configured constant
 * and reports the result through TriggerActivation. valueType chooses whether the int, float or
 * string fields are compared.
 */
using UnityEngine;

namespace LordaRel {
	public class BindingValueCheck : CheckBase, IBindingReceiver {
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

		public int bindInt;
		public float bindFloat;
		public string bindString;

		/// <summary>
		/// Any of the three update methods sets this, whatever valueType is. Until one of them
		/// runs, CheckCondition returns without reporting.
		/// </summary>
		private bool haveValue = false;

		protected override void CheckCondition() {
			if (!haveValue) {
				return;
			}
			if (valueType == ValueType.IntValue) {
				if (numericType == NumericCompareType.Equals) {
					TriggerActivation (compareInt == bindInt);
				}
				else if (numericType == NumericCompareType.GreaterThen) {
					// GreaterThen is true when the bound value exceeds compareInt. For example,
					// compareInt 5 and bindInt 7 give true.
					TriggerActivation (compareInt < bindInt);
				}
				else {
					// SmallerThen is true when the bound value is below compareInt.
					TriggerActivation (compareInt > bindInt);
				}
			}
			else if (valueType == ValueType.FloatValue) {
				if (numericType == NumericCompareType.Equals) {
					// Float equality is exact, with no tolerance.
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
				if (stringType == StringCompareType.Equals) {
					TriggerActivation (compareString == bindString);
				}
				else {
					// Contains tests whether the bound string holds compareString as a substring.
					TriggerActivation (bindString.Contains (compareString));
				}
			}
		}

		public void UpdateIntBindValue(int val) {
			bindInt = val;
			haveValue = true;
		}

		public void UpdateFloatBindValue(float val) {
			bindFloat = val;
			haveValue = true;
		}

		public void UpdateStringBindValue (string val) {
			bindString = val;
			haveValue = true;
		}
	}
}
