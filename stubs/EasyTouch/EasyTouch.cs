// Stand-in for EasyTouch 3's EasyTouch (the library is not here): the touch and swipe events the game subscribes to.
/// <summary>
/// There is no touch screen here, so nothing raises these events.
/// </summary>
public static class EasyTouch
{
    public enum SwipeType
    {
        None,
        Left,
        Right,
        Up,
        Down,
        Other
    }

    public delegate void GestureHandler(Gesture gesture);

    public static event GestureHandler On_TouchStart;

    public static event GestureHandler On_TouchDown;

    public static event GestureHandler On_TouchUp;

    public static event GestureHandler On_SwipeStart;

    public static event GestureHandler On_Swipe;

    public static event GestureHandler On_SwipeEnd;
}
