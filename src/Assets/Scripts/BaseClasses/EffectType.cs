/// <summary>
/// Effect kinds; ZoomIn is the only member, with value zero.
/// </summary>
public enum EffectType
{
	ZoomIn
}
