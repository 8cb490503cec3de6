// Stand-in for the NGUI widget kit, since it can't be had here: widgets keep their settings and
// draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public Color color = Color.white;
    public int width;
    public int height;
}

public class UILabel : UIWidget {
    public string text = "";
}

public class UI2DSprite : UIWidget {
    public Sprite sprite2D;
}
