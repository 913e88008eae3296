/*
 * Counts down from timeCountdown and reports true once the remaining time reaches zero, and false
 * before that. Each check reports first, then subtracts the Time.time elapsed since the previous
 * check, then pushes the remaining time to any bound GameObjects through BindingUtil. A
 * _timeLastCheck of 0 means the countdown has not started, so the next running check stamps the
 * current time and reloads _timeCount. StopClock, StartClock, ResetClock and AddTime change this
 * state between checks.
 */
using UnityEngine;

namespace LordaRel {
	public class TimeCountdownCheck : CheckBase {

		public bool loop = false;
		public float timeCountdown = 0;

		public bool clockIsStopped = false;

		/// <summary>
		/// 0 marks "not started", which makes the next running check reload _timeCount from
		/// timeCountdown.
		/// </summary>
		private float _timeLastCheck = 0;
		private float _timeCount;

		public GameObject bindTimeString;
		public GameObject bindTimeInt;
		public GameObject bindTimeFloat;

		protected override void Init() {
			_timeCount = timeCountdown;
		}

		protected override void CheckCondition() {
			// The count is clamped to 0 and reported as done. With loop on, clearing
			// _timeLastCheck makes this same call reload timeCountdown below, so the countdown
			// restarts at once.
			if (_timeCount <= 0) {
				_timeCount = 0;
				TriggerActivation(true);
				if (loop) {
					_timeLastCheck = 0;
				}
			}
			else {
				TriggerActivation(false);
			}

			if (!clockIsStopped) {
				if (_timeLastCheck == 0) {
					_timeLastCheck = Time.time;
					_timeCount = timeCountdown;
				}
				
				// For example, a previous check at 10.0 s and a current time of 10.5 s subtract
				// 0.5 from the count.
				float time = Time.time - _timeLastCheck;
				
				_timeCount -= time;
				_timeLastCheck = Time.time;
			}

			else { //to make sure it doesn't do a huge jump to compensate for time passed while stopped.
				// Left at 0 if the clock was never started, so the reload still happens when it
				// resumes.
				if (_timeLastCheck != 0) {
					_timeLastCheck = Time.time;
				}
			}

			if (bindTimeString) { //mm:ss
				// For example, 125.7 s gives 2 minutes and (int)(125.7 - 120) = 5 seconds, shown
				// as "2:05" because single digits get a leading zero.
				var minutes = (int)(_timeCount / 60);
				var seconds = minutes > 0 ? (int)(_timeCount - (minutes * 60)) : (int)_timeCount;
				var timeString = minutes + ":";
				if (seconds > 9) {
					timeString += seconds;
				}
				else timeString += "0" + seconds;
				UpdateBindValue (timeString, bindTimeString);
			}

			if (bindTimeInt) {
				UpdateBindValue ((int)_timeCount, bindTimeInt);
			}

			if (bindTimeFloat) {
				UpdateBindValue (_timeCount, bindTimeFloat);
			}
		}
		
		public float GetRemainingTime() {
			return _timeCount;
		}

		public void ResetClock () {
			_timeCount = timeCountdown;
			// Zeroing the timestamp makes the next running check stamp a fresh start time.
			_timeLastCheck = 0;
		}

		/// <summary>
		/// Adding time after the count hit zero makes the next check report false again.
		/// </summary>
		public void AddTime(float t) {
			_timeCount += t;
		}

		public void AddTime (int t) {
			AddTime ((float)t);
		}

		/// <summary>
		/// Checks still report while the clock is stopped; only the subtraction pauses.
		/// </summary>
		public void StopClock() {
			clockIsStopped = true;
		}

		public void StartClock() {
			clockIsStopped = false;
		}

		protected void UpdateBindValue(float val, GameObject bindWith) {
			BindingUtil.UpdateBindValue(val, bindWith);
		}

		protected void UpdateBindValue(int val, GameObject bindWith) {
			BindingUtil.UpdateBindValue(val, bindWith);
		}

		protected void UpdateBindValue(string val, GameObject bindWith) {
			BindingUtil.UpdateBindValue(val, bindWith);
		}
	}
}
