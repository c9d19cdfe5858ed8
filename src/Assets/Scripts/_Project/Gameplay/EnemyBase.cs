/*
 * Declares a MonoBehaviour named EnemyBase with no fields or behaviour.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
}
