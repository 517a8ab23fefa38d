// Stand-in for NGUI's UISprite and UIButton, plug-in widgets: fill, colour and sprite names.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    float fill = 1f;
    public Color color = Color.white;

    /// <summary>Kept within 0 to 1.</summary>
    public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public string hoverSprite;
}
