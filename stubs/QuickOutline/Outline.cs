// Stand-in for QuickOutline's Outline: keeps its colour, draws nothing.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public Color OutlineColor { get; set; } = Color.white;
}
