// Stand-in for the base control of the CN Controls touch library, written from what CNTouchpad,
// CNThrowableTouchpad and PlayerMovement call: it captures a finger as it touches the screen and
// follows it until it lifts.
using System;
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour {

  public event Action<Vector3> ControllerMovedEvent;
  public event Action FingerLiftedEvent;

  public Vector2 CurrentAxisValues { get; protected set; }
  public bool IsCurrentlyTweaking { get; protected set; }

  // The camera that shows the control is on its parent.
  public Camera ParentCamera {
    get { return transform.parent.GetComponent<Camera>(); }
  }

  private int _capturedFingerId;

  protected bool IsTouchCaptured(out Touch capturedTouch) {
    foreach(Touch touch in Input.touches) {
      if(touch.phase == TouchPhase.Began) {
        _capturedFingerId = touch.fingerId;
        IsCurrentlyTweaking = true;
        capturedTouch = touch;
        return true;
      }
    }
    capturedTouch = new Touch();
    return false;
  } // IsTouchCaptured

  // While the captured finger stays down, tweaks the control with it; once it lifts, resets.
  protected bool TweakIfNeeded() {
    if(!IsCurrentlyTweaking) {
      return false;
    }
    foreach(Touch touch in Input.touches) {
      if(touch.fingerId == _capturedFingerId && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
        TweakControl(touch.position);
        return true;
      }
    }
    ResetControlState();
    return false;
  } // TweakIfNeeded

  protected abstract void TweakControl(Vector2 touchPosition);

  protected virtual void ResetControlState() {
    IsCurrentlyTweaking = false;
    CurrentAxisValues = Vector2.zero;
    OnFingerLifted();
  } // ResetControlState

  protected void OnControllerMoved(Vector3 amount) {
    if(ControllerMovedEvent != null) ControllerMovedEvent(amount);
  }

  protected void OnFingerLifted() {
    if(FingerLiftedEvent != null) FingerLiftedEvent();
  }

} // CNAbstractController
