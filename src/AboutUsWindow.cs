/*
 * Lays out an about panel over a base sprite that is anchored under the map UI. Start pins the
 * sprite, and SetPanelPerfect fits the clip region and the info sprite to the sprite's size, once
 * immediately and again at frame end.
 */
using System.Collections;
using UnityEngine;

public class AboutUsWindow : MonoBehaviour
{
    public UIPanel AboutUsPanel;
    public UI2DSprite BaseSprite;
    public UI2DSprite BaseInfoSprite;

    void Start()
    {
        // Anchors to the map UI with the top offset pulled down by 12% of screen height, e.g. a
        // 1080-pixel screen gives (int)(-129.6) = -129.
        BaseSprite.SetAnchor(MapUI.Instance.gameObject, 0, 0, 0, (int)(-Screen.height * 0.12f));
    }

    public void SetPanelPerfect()
    {
        // The clip region is 12 pixels narrower than the base sprite and 84% of its height, and
        // the info sprite is given twice the base height.
        AboutUsPanel.baseClipRegion = new Vector4(0, 0, BaseSprite.width - 12, BaseSprite.height * 0.84f);
        BaseInfoSprite.width = BaseSprite.width;
        BaseInfoSprite.height = BaseSprite.height * 2;

        StartCoroutine(panelFitter());
    }

    IEnumerator panelFitter()
    {
        // After the frame ends, the same sizing runs again and the scroll view is reset to its
        // start position, so it reflects the base sprite's size at that point.
        yield return new WaitForEndOfFrame();
        AboutUsPanel.baseClipRegion = new Vector4(0, 0, BaseSprite.width - 12, BaseSprite.height * 0.84f);
        AboutUsPanel.GetComponent<UIScrollView>().ResetPosition();
        BaseInfoSprite.width = BaseSprite.width;
        BaseInfoSprite.height = BaseSprite.height * 2;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
