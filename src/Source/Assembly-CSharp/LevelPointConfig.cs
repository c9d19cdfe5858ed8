/*
 * A serializable class with no fields, so it saves no data.
 */
using System;

[Serializable]
public class LevelPointConfig
{
}
