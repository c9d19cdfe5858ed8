// Stand-in for LeanTween's LeanTweenType enum: the ease types the scripts name.
public enum LeanTweenType
{
    notUsed,
    linear,
    easeInCubic,
    easeOutCubic,
    easeInSine,
    easeOutBack
}
