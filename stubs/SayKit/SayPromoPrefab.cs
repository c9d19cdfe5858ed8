// Stand-in for SayKit's SayPromoPrefab: the cross-promo view on the main screen; shows nothing.
using UnityEngine;

public class SayPromoPrefab : MonoBehaviour
{
}
