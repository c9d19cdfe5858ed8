using System;
using UnityEngine;

/// <summary>
/// Приделывается к камере, анализирует ее сайз, если сайз менее чем надо - увеличивает так, чтобы было как надо
/// Вызывает подписку OnCameraResized, если какие-то данные захотят обновиться в соответствии с новым размером 
/// камеры
/// </summary>
public class CameraResize : MonoBehaviour
{
	public static event Action<Camera> OnCameraResized;

    #region Данные


    // Главная камера
    [SerializeField]
    private Camera MainCamera;


    /// <summary>
    /// В случае false - увеличиваем высоту если надо (чтобы ток по высоте меньше было онли)
    /// В случае true - увеличиваем ширину, чтобы меньше не было 
    /// </summary>
    [SerializeField]
    private bool maintainWidth;

    /// <summary>
    /// Усли > 0 - то меняем позицию камеры
    /// </summary>
    [SerializeField, Range(0, 3)]
    private int adaptPosition;

    #endregion


    #region Визуалы

    [SerializeField]
    private float defaultWidth = 720;

    [SerializeField]
    private float defaultHeight = 1280;


    /// <summary>
    /// Вычисленная позиция камеры
    /// </summary>
    private Vector3 CameraPos;

    #endregion


    #region Монобех
    // Старт
    private void Start()
    {
        // A safe area within 1 px of the full screen means no cutouts. The design size 720x1280 is
        // then used, which makes scaleheight 1 and leaves the camera unchanged.
        Rect cur = Screen.safeArea;
        float native = (float)Screen.height / Screen.width;

        // Без вырезок стандартные меры
        if (Math.Abs(cur.width - Screen.width) < 1f &&
            Math.Abs(cur.height - Screen.height) < 1f)
        {
            cur = new Rect(0f, 0f, defaultWidth, defaultHeight);
        }
        // Масштабируем под иные размеры 
        else
        {
            // A safe area narrower than 9:16 has its width rebuilt from the full-screen aspect.
            // For a 1080x2340 screen with a 1080x2250 safe area, native is 2.1667, 17280 < 20250,
            // and the width becomes about 1038.5.
            if (cur.width * 16f < cur.height * 9f)
            {
                cur.width = cur.height / native;
            }
            else
            {
                if (cur.width > cur.height)
                    cur.height = cur.width * Screen.height / Screen.width;
                else
                    cur.width = cur.height / native;
            }

            // Пушим ширину, ибо мне она нужна
            defaultWidth = cur.width;
        }

        var screenRatio = cur.width / cur.height;
        var scaleheight = screenRatio / (defaultWidth / defaultHeight);

        CameraPos = new Vector3(0, MainCamera.transform.localPosition.y, -4);

        // Увеличиваем ширину до требуемых размеров
        if (maintainWidth)
        {
            if (scaleheight <= 1f)
            {
                // Example with scaleheight 0.8: sizeOffset = 1280 − 1024 = 256, and
                // orthographicSize = 640 − 256 = 384.
                var sizeOffset = -1f * (defaultHeight * scaleheight - defaultHeight);

                MainCamera.orthographicSize = defaultHeight / 2 - sizeOffset;
                CameraPos = new Vector3(0, -1 * (sizeOffset - 0), -10);
            }
        }
        // Увеличиваем высоту до требуемых размеров
        else
        {
            if (scaleheight < 1f)
            {
                var sizeOffset = -defaultWidth * (1f / scaleheight * (defaultHeight / defaultWidth) - (defaultHeight / defaultWidth));
                MainCamera.orthographicSize = defaultHeight / 2 + sizeOffset;
                CameraPos = new Vector3(0, sizeOffset - 0, -10);
            }
        }

        if (adaptPosition > 0)
        {
            // Moves this object's own transform for screens taller than 1.7. For example, 2.0
            // gives y = 0 − 15 = −15, and 1.8 gives 2 − 15 = −13.
            if (native > 1.7f)
            {
                float addy = (20f * (2f - native)) / 2f;
                float diffY = 15f;
                transform.localPosition = new Vector3(0f, addy - diffY, -9f);
            }
        }

		// Raised after orthographicSize is final, and raised even when no branch changed it.
		OnCameraResized?.Invoke (MainCamera);
    }
	#endregion

   
}
