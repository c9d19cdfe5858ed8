/*
 * Serializable entry that pairs a PerfectType with its candidate texts, a localization key and a
 * sound key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PerfectTexts
{
    public PerfectType type;

    public List<string> texts;

    public string localizeKey;
    
    public string soundKey;
}
