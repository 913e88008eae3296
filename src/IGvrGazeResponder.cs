/*
 * Declares three gaze callbacks an implementer must provide: enter, exit and trigger.
 */
using UnityEngine;

public interface IGvrGazeResponder {
  void OnGazeEnter();
  void OnGazeExit();
  void OnGazeTrigger();
}
