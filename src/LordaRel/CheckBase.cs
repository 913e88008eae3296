/*
 * Base for conditions checked every frame: a subclass tests its condition in each Update and
 * reports through TriggerActivation, which fires OnActivation on the first result and afterwards
 * only when the result changes.
 */
using UnityEngine;
using UnityEngine.Events;

namespace LordaRel {
	public abstract class CheckBase : MonoBehaviour {

		[Header("Events")]
		public UnityEvent<bool> OnActivation;

		private bool _hasResult = false;
		private bool _lastResult;

		void Start() {
			Init();
		}

		void Update() {
			CheckCondition();
		}

		protected virtual void Init() {
		}

		protected abstract void CheckCondition();

		protected void TriggerActivation(bool active) {
			if (!_hasResult || _lastResult != active) {
				_hasResult = true;
				_lastResult = active;
				OnActivation.Invoke(active);
			}
		}
	}
}
