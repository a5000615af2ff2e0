/*
 * Stand-in for the NGUI widgets, which are not rebuilt: a sprite's name and colour and a label's text,
 * kept for whoever reads them; nothing is drawn.
 */
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;
}

public class UILabel : MonoBehaviour
{
    public string text;
}
