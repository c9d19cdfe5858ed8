using System;

/// <summary>
/// Shared static callback for currency changes, null until something subscribes.
/// </summary>
public static class GlobalEvents
{
    public static Action CurrenciesChanged;
}
