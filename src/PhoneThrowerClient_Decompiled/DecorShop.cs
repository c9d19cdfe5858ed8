using Dreamteck.Forever;
using UnityEngine;
using System.Collections.Generic;

// Decor shop game object.
public class DecorShop : BaseMonoBehaviour
{
    // Main collider.
    [SerializeField] private BoxCollider shopCollider;

    // List of gameobjects that store all char slots.
    [SerializeField] protected List<EnemyBaseCharSlot> charSlots;

    // List that store all generated characters.
    private List<CarDriverBase> _generatedChars;

    // Collider of whole shop. Used to check if shop spawned.
    public BoxCollider ShopCollider => shopCollider;

    // Start spawning chars.
    public void OnShopCreated()
    {

    }

    void UpdateCharAnimations()
    {
    }
}
