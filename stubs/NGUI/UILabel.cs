// Stand-in for NGUI's UILabel, a plug-in widget: the text, colour, alpha and alignment the scripts set.
using UnityEngine;

public class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public NGUIText.Alignment alignment;

    /// <summary>The colour's alpha.</summary>
    public float alpha { get => color.a; set => color.a = Mathf.Clamp01(value); }
}
