// Stand-in for FingerGestures' swipe recognizer: the device's touch input is the player's
// "swipe DIRECTION" command, which the recognizer reports to its OnGesture listeners.
using System;
using UnityEngine;

public enum SwipeDirection
{
    Right,
    Left,
    Up,
    Down,
    UpperLeftDiagonal,
    UpperRightDiagonal,
    LowerRightDiagonal,
    LowerLeftDiagonal
}

public class SwipeGesture
{
    public SwipeDirection Direction { get; internal set; }
}

public class SwipeRecognizer : MonoBehaviour
{
    public event Action<SwipeGesture> OnGesture;

    internal void Report(SwipeDirection direction)
    {
        OnGesture?.Invoke(new SwipeGesture { Direction = direction });
    }
}
