// Stand-in for LeanTween's LeanTweenType (LeanTween is not here): the eases the game names.
public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeInSine,
    easeInCirc,
    easeInOutCirc,
    easeInOutQuart,
    easeInOutQuint,
    punch
}
