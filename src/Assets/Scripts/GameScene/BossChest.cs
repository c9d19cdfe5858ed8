/*
 * Starts the chest's opening animation by setting the "Open" trigger on its serialized Animator.
 */
using UnityEngine;

public class BossChest : BaseMonoBehaviour
{
    [SerializeField]
    private Animator _chestAnimator;

    public void OpenChest()
    {
        _chestAnimator.SetTrigger("Open");
    }
}
