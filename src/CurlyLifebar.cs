/*
 * Lifebar that shows its fill by sliding a panel's clip offset. The clip width is Width when that
 * is non-zero, otherwise the background width. Each color change steps the color index down by
 * one.
 */
using UnityEngine;

public class CurlyLifebar : Lifebar
{
    public UIPanel Panel;
    public float Width = 0;
    public override void OnGameInitialize()
    {
        base.OnGameInitialize();
        if (Width != 0)
            Panel.baseClipRegion = new Vector4(0, 0, Width, Background.height);
        else
            Panel.baseClipRegion = new Vector4(0, 0, Background.width, Background.height);
    }
    public override void SetValue(float value)
    {

        float capped = value < 1.0f ? value : 1.0f;
        // Example: width 200 and value 0.25 give -150, while value 1 or more gives 0. The base
        // class receives this offset, not the value.
        float offset = capped * Panel.baseClipRegion.z - Panel.baseClipRegion.z;
        Panel.clipOffset = new Vector2(offset, 0);
        base.SetValue(offset);
    }
    public override bool ChangeColor()
    {
        if (mIndex <= 0)
        {
            return false;
        }
        mIndex--;
        if (mIndex >= 1)
        {
            // The next color down becomes the background, so the bar shows two layers until the
            // index reaches 0.
            Background.color = colors[mIndex-1];
            Foreground.color = colors[mIndex];

        }
        else
        {
            Foreground.color = colors[0];
        }
		return true;
    }
}
