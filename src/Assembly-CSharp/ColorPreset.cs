using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

// Token: 0x0200016C RID: 364
[Serializable]
public class ColorPreset
{
	// Token: 0x04000937 RID: 2359
	public Color botColor;

	// Token: 0x04000938 RID: 2360
	public Color botColorHighlight;

	// Token: 0x04000939 RID: 2361
	public Color botColorShadow;

	public string name;

	public LocationType Location;

	public Dictionary<Color, Material> CarBodyAssets = new Dictionary<Color, Material>();
}
