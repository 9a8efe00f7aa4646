using System;
using UnityEngine;

/// <summary>
/// The lobby's dialog: one content child per style, shown one at a time. After the content is shown the
/// caller's callback gets REFRESH_UI with this dialog, so it can wire CurrentChild and read Params.
/// </summary>
public class KXDialog : KXUI
{
    public enum State
    {
        REFRESH_UI
    }

    public enum Style
    {
        ABOUT,
        UPGRADE_SKILL,
        CHOICE_EXP,
        BUTTON_TIPS
    }

    // Content objects in Style order.
    public GameObject[] Contents;
    public GameObject CurrentChild;
    public object Params;

    public void Open(Style style, object param, Action<State, object> callback)
    {
        Params = param;
        Show();
        for (int i = 0; i < Contents.Length; i++)
        {
            SetGOActive(Contents[i], i == (int)style);
        }
        CurrentChild = Contents[(int)style];
        if (callback != null)
        {
            callback(State.REFRESH_UI, this);
        }
    }

    public void Close()
    {
        Hide();
    }
}
