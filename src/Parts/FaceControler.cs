/*
 * Picks a body part count between min and max inclusive, 1 to 4 by default, or max when allParts
 * is set; bodyTag is not read.
 */
using UnityEngine;

public class FaceControler : MonoBehaviourSingleton<FaceControler>
{
    [SerializeField] private int minBodyParts = 1;
    [SerializeField] private int maxBodyParts = 4;

    public int GetRandomBodyPart(string bodyTag, bool allParts = false)
    {
        return allParts ? maxBodyParts : Random.Range(minBodyParts, maxBodyParts + 1);
    }
}
