// Stand-in for the CN Controls joystick that PlayerMovement looks up: its axes are the finger's
// offset from where it first touched, reaching length 1 at DragRadius pixels.
using UnityEngine;

public class CNJoystick : CNAbstractController {

  public float DragRadius = 100f;

  private Vector2 _touchStart;

  void Update() {
    if(TweakIfNeeded()) {
      return;
    }
    Touch touch;
    if(IsTouchCaptured(out touch)) {
      _touchStart = touch.position;
    }
  } // Update

  protected override void TweakControl(Vector2 touchPosition) {
    Vector2 offset = (touchPosition - _touchStart) / DragRadius;
    if(offset.sqrMagnitude > 1) {
      offset = offset / offset.magnitude;
    }
    CurrentAxisValues = offset;
    OnControllerMoved(offset);
  } // TweakControl

} // CNJoystick
