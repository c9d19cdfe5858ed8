/*
 * Shield exposing a read-only armor amount set in the Inspector.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
    [SerializeField] private int armor;

    public int Armor => armor;
}
