// Stand-in for NGUI's widgets: only the label text and the sprite width that the game's scripts set.
public class UILabel : UnityEngine.Component
{
    public string text;
}

public class UISprite : UnityEngine.Component
{
    public int width;
}
