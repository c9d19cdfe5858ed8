using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

// Token: 0x02000092 RID: 146
[Serializable]
public class DecorPage
{
	// Token: 0x0400044C RID: 1100
	public List<Mesh> meshes;
}
