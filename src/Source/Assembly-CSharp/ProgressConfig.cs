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
}

public class ProgressHelper
{
    public bool complete;
    public LevelType type;
}
