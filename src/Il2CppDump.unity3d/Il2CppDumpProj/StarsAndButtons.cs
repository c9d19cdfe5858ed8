/*
 * Serializable type with no fields.
 */
using System;

[Serializable]
public class StarsAndButtons
{
}
