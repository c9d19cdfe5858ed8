/*
 * Keeps serialized outfit configs and answers whether any config uses a given saveable material
 * type.
 */
using System.Collections.Generic;
using UnityEngine;
public class OutfitController : BaseMonoBehaviour
{
	[SerializeField]
	private List<OutfitConfig> _configs;
	[SerializeField]
	private List<GameObject> helmets;
	[SerializeField]
	private List<GameObject> hairs;
	[SerializeField]
	private List<GameObject> masks;
	[SerializeField]
	private bool dontUpdateMats;
	public bool DontUpdateMats => dontUpdateMats;
	public bool IsHelmetOn { get; private set; }
	public void SetupOutfit(AnimationType type)
	{
	}
	public bool IsSaveableMaterialEquipped(CharacterOutfitSaveData.MaterialTypes type)
	{
		// Linear scan; false when the list is empty or no entry matches.
		return _configs.Exists(c => c.material == type);
	}
}
