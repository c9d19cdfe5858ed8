using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Менеджер атласов (ссылки на основной и атлас апгрейдов)
/// </summary>
public class AtlasManager : MonoBehaviourSingleton<AtlasManager>
{
	#region Константы

	[SerializeField]
	private SpriteAtlas uiAtlas;

	[SerializeField]
	private SpriteAtlas upgradesAtlas;

	#endregion


	#region << Монобех >>
	// Проснулись
	private void Awake()
	{

	}
	#endregion


	#region << Выдача спрайтов из UI атласа >>

	// Получение спрайта основного 
	public Sprite GetUISprite(string spriteName)
	{
        return uiAtlas.GetSprite(spriteName);
	}

	// Получение спрайта основного 
	public Sprite GetUpgradeSprite(string spriteName)
    {
        return upgradesAtlas.GetSprite(spriteName);
    }



    #endregion
}
