/// <summary>
/// Static field holding null, shared under the name None.
/// </summary>
public static class _Yield
{
    public static readonly object None = null;
}
