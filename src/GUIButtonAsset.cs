using UnityEngine;

[System.Serializable]
public enum ControlState
{
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,

    // use this state to prevent lost input: often occurring
    // after a Camera stops moving, since there is not an
    // ongoing touch anymore and "WaitingForFirstTouch" takes
    // over while fingers are still on the screen
    WaitingForNoFingers
}
