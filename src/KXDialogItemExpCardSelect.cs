using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Experience card choice: one card per Exp in list order (small, medium, large) with its stock; choosing a card
/// calls KXUIdelegate with it, or with null when none of it is left.
/// </summary>
public class KXDialogItemExpCardSelect : KXUI
{
    public UILabel[] Nums;
    public GameObject[] Marks;

    private List<Exp> mList;

    public void SetExpCardList(List<Exp> list)
    {
        mList = list;
        for (int i = 0; i < list.Count; i++)
        {
            Nums[i].text = list[i].Qty.ToString();
        }
    }

    public void UpdateState(Exp current)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            SetGOActive(Marks[i], mList[i] == current);
        }
    }

    public void ChooseSmall()
    {
        Choose(0);
    }

    public void ChooseMedium()
    {
        Choose(1);
    }

    public void ChooseLarge()
    {
        Choose(2);
    }

    private void Choose(int index)
    {
        Exp exp = mList[index];
        if (exp.Qty > 0)
        {
            UpdateState(exp);
        }
        else
        {
            exp = null;
        }
        if (KXUIdelegate != null)
        {
            KXUIdelegate(exp);
        }
    }
}
