/*
 * Groups the images and level pointers for a progress display. ProgressHelper pairs a level type
 * with a completion flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ProgressConfig
{
    public Image currentWorldImage;
    public Image nextWorldImage;
    public List<LevelPointConfig> pointers;
    public LevelType label;
}

public class ProgressHelper
{
    public bool complete;
    public LevelType type;

    /// <summary>
    /// Copies only the flow's Type; complete starts false in both constructors.
    /// </summary>
    public ProgressHelper(LevelFlow flow)
    {
        type = flow.Type;
    }

    public ProgressHelper(LevelType type)
    {
        this.type = type;
    }
}
