/*
 * Shared view objects for hit effects: a giblets animator with its offset, a reaction text and
 * line particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoolsHandlerView : MonoBehaviourSingleton<PoolsHandlerView>
{
	public GibletsAnimator enemyCarGibletsAnimator;
	public Vector3 enemyCarGibletsOffset;

	[SerializeField]
	private Text reactionText;

	[SerializeField]
	private ParticleSystem lineParticles;

	/// <summary>
	/// Sets the text and its color, moves the text only when a position is given, then shows it.
	/// </summary>
	public void ReactionFlash(string text, Vector3? position, Color color)
	{
		reactionText.text = text;
		reactionText.color = color;
		if (position.HasValue)
			reactionText.transform.position = position.Value;
		reactionText.gameObject.SetActive(true);
	}

	public void LineParticlesHit(Vector3 position, float size, Vector2 direction)
	{
		lineParticles.transform.position = position;
		lineParticles.transform.localScale = Vector3.one * size;
		// A zero direction keeps the previous rotation; otherwise the 2D direction becomes a
		// forward vector with z set to zero.
		if (direction != Vector2.zero)
			lineParticles.transform.rotation = Quaternion.LookRotation(direction);
		lineParticles.Play();
	}
}
