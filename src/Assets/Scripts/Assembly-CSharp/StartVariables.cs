/*
 * Serializable settings holding one integer, SkinsPopupCount, zero by default.
 */
using System;

[Serializable]
public class StartVariables
{
    public int SkinsPopupCount;
}
