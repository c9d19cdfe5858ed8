/*
 * Serializable outfit setting holding a single material type.
 */
using System;

[Serializable]
public class OutfitConfig
{
	public CharacterOutfitSaveData.MaterialTypes material;
}
