using UnityEngine;

/// <summary>
/// Tip with a go button: the text follows the style, the button calls KXUIdelegate with the style's choice
/// (1 = go to the lucky draw).
/// </summary>
public class KXDialogItemButtonTips : KXUI
{
    public enum Style
    {
        LUCKY_DRAW = 1
    }

    public UILabel Text;

    private Style mStyle;

    public void SetStyle(Style style)
    {
        mStyle = style;
        Text.text = "经验卡不足，去寻宝获得经验卡吧！";
    }

    public void Go()
    {
        if (KXUIdelegate != null)
        {
            KXUIdelegate((int)mStyle);
        }
    }
}
