/*
 * Each click flips CheckState, shows or hides MarkSprite to match and passes the new state to
 * KXUIdelegate when it is set; SetCheckState updates the mark without notifying.
 */
using UnityEngine;

public class KXCheckbox : KXUI
{
    public UISprite MarkSprite;
    private bool CheckState;

    public void CheckOnClick()
    {
        CheckState = !CheckState;
        SetGOActive(MarkSprite.gameObject, CheckState);

        if (KXUIdelegate != null)
        {
            KXUIdelegate(CheckState);
        }
    }

    public void SetCheckState(bool state)
    {
        CheckState = state;
        SetGOActive(MarkSprite.gameObject, CheckState);
    }
}
