/*
 * Turns finger drags into axis values. While a drag is in progress, Update defers to the base
 * class and stops there. Otherwise, when a finger is first captured, it records that finger's
 * world position, so later movement is measured from that point.
 */
using UnityEngine;

public class CNTouchpad : CNAbstractController {

  [SerializeField, HideInInspector]
  private bool _isAlwaysNormalized = true;

  public bool IsAlwaysNormalized {
    get { return _isAlwaysNormalized; }
    set { _isAlwaysNormalized = value; }
  }

  public Vector3 PreviousPosition { get; set; }

  protected virtual void Update() {
    if(TweakIfNeeded()) {
      return; // current touch still in progress
    }

    Touch touch;
    if(!IsTouchCaptured(out touch)) {
      return; // no fingers are touching the screen
    } // if

    PreviousPosition = ParentCamera.ScreenToWorldPoint(touch.position);
  } // Update

  /// <summary>
  /// The movement is the world-space distance since the last recorded position. With normalization
  /// on, a move of (0.3, 0.4, 0) is reported as (0.6, 0.8, 0), so only direction counts. A zero
  /// move stays zero.
  /// </summary>
  protected override void TweakControl(Vector2 touchPosition) {
    Vector3 worldPosition = ParentCamera.ScreenToWorldPoint(touchPosition);
    Vector3 amount = worldPosition - PreviousPosition;

    if(IsAlwaysNormalized) {
      amount.Normalize();
    } // if

    CurrentAxisValues = amount;
    OnControllerMoved(amount);

    // Saved after reporting, so the next call measures only the newest step.
    PreviousPosition = worldPosition;
  } // TweakControl

} // CNTouchpad
