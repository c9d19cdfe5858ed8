/*
 * Serializable configuration class that has no fields.
 */
using System;

[Serializable]
public class UpgradePageConfig
{
}
