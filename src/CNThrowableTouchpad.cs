using UnityEngine;

public class CNThrowableTouchpad : CNTouchpad {

  [SerializeField, HideInInspector]
  private float _speedDecay = 0.9f;

  public float SpeedDecay {
    get { return _speedDecay; }
    set { _speedDecay = value; }
  }

  #region implemented abstract members of CNAbstractController

  protected override void ResetControlState() {
    IsCurrentlyTweaking = false;
    OnFingerLifted();
  } // ResetControlState

  #endregion

  protected override void Update() {
    base.Update();
    if(IsCurrentlyTweaking) {
      return; // the drag itself moves the control
    }

    // Below this squared length the leftover glide snaps to zero and move events stop firing.
    if(CurrentAxisValues.sqrMagnitude <= 0.001f) {
      CurrentAxisValues = Vector2.zero;
      return;
    }

    // Decay runs per frame once the finger lifts: at 0.9 an axis of 1 falls to about 0.35 after
    // 10 frames.
    CurrentAxisValues *= SpeedDecay;
    OnControllerMoved(CurrentAxisValues);
  } // Update

} // CNThrowableTouchpad
