/*
 * RawImage that sets its uvRect from its own size and the texture size, so a repeating texture
 * tiles instead of stretching when resized. The multiple setters size it from nativeSize, and the
 * rect change then updates the tiling.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class TiledImage : RawImage
{
    [SerializeField]
    public Vector2 nativeSize = Vector2.zero;

    protected override void OnRectTransformDimensionsChange()
    {
        base.OnRectTransformDimensionsChange();
        if (base.texture == null)
        {
            return;
        }
        var curRect = base.rectTransform.sizeDelta;
        // Example: a 200-wide rect over a 50-pixel texture gives a uv width of 4, four copies
        // across.
        base.uvRect = new Rect(0, 0, curRect.x / base.texture.width, curRect.y / base.texture.height);
    }

    public void SetWidthMultiple(float multiple)
    {
        Vector2 size = Vector2.zero;
        // nativeSize is only set in the inspector or by code; left at zero it makes the width 0.
        size.x = this.nativeSize.x * multiple;
        size.y = this.rectTransform.sizeDelta.y;
        base.rectTransform.sizeDelta = size;
    }

    public void SetHeightMultiple(float multiple)
    {
        Vector2 size = Vector2.zero;
        size.x = this.rectTransform.sizeDelta.x;
        size.y = this.nativeSize.y * multiple;
        base.rectTransform.sizeDelta = size;
    }

    public void SetWidthAndHeightMultiple(float wMultiple, float hMultiple)
    {
        Vector2 size = Vector2.zero;
        size.x = this.nativeSize.x * wMultiple;
        size.y = this.nativeSize.y * hMultiple;
        base.rectTransform.sizeDelta = size;
    }
}
