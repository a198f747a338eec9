// Stand-in for the NGUI widgets the scripts use (UIWidget, UILabel, UISprite, UI2DSprite, UIPanel,
// UIGrid, UIScrollView): plain holders of the values the scripts set; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;
    /// <summary>The object the widget is anchored to and the four edge offsets (left, bottom, right, top).</summary>
    public GameObject AnchorTarget;
    public int[] AnchorOffsets = new int[4];

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        AnchorTarget = go;
        AnchorOffsets = new[] { left, bottom, right, top };
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>Lays the active children out in one row of cells.</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(cellWidth * i++, 0, 0);
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}
