/*
 * Drives the car's visual effects. The armor and armor-effect objects are switched on and off, and
 * the explode particle system is played on demand. The shield and directional particle systems are
 * exposed for other scripts to play. All six come from serialized fields set in the scene.
 */
using UnityEngine;

public class CarEffects : MonoBehaviour
{
    [SerializeField] private GameObject armor;
    [SerializeField] private GameObject armorEffect;
    [SerializeField] private ParticleSystem explode;
    [SerializeField] private ParticleSystem shieldEffect;
    [SerializeField] private ParticleSystem iderectionalEffect;
    [SerializeField] private ParticleSystem iderectionalBack;

    public ParticleSystem ShieldEffect => shieldEffect;
    public ParticleSystem IderectionalEffect => iderectionalEffect;
    public ParticleSystem IderectionalBack => iderectionalBack;

    public void PlayExplode()
    {
        explode.Play();
    }

    public void FixArmor(bool fixedOn)
    {
        armor.SetActive(fixedOn);
    }

    public void ToggleArmorEffectVisibility(bool visible)
    {
        armorEffect.SetActive(visible);
    }
}
