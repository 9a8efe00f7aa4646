/*
 * Marks one selected tab among TabGoItems by widget depth. At start each tab's child widgets named
 * Normal and Select are found, and the Select widget sits above Normal only on the CurrentSelect
 * tab.
 */
using UnityEngine;

public class KXUITab : KXUI
{
    public GameObject[] TabGoItems;

    public int NormalDepth = 3;
    public int SelectDepth = 4;
    public int CurrentSelect;
    private TabItem[] TabItems;

    /// <summary>
    /// A struct, but it holds widget references, so changing depths through a copy still changes
    /// the widgets.
    /// </summary>
    struct TabItem
    {
        public UIWidget NormalUI;
        public UIWidget SelectUI;       
    }

    protected override void UIStart()
    {
        if (TabGoItems != null && TabGoItems.Length > 0)
        {
            int len = TabGoItems.Length;
            TabItems = new TabItem[len];

            for (int i = 0; i < len; i++)
            {
                Transform t = TabGoItems[i].transform;
                TabItem ti = new TabItem();

                // Each tab object needs children named exactly Normal and Select that carry a
                // UIWidget.
                ti.NormalUI = t.FindChild("Normal").GetComponent<UIWidget>();
                ti.SelectUI = t.FindChild("Select").GetComponent<UIWidget>();

                if (i == CurrentSelect)
                {
                    Select(ti);
                }
                else
                {
                    Normal(ti);
                }

                TabItems[i] = ti;
            }
        }
    }

    /// <summary>
    /// Not called anywhere, so tabs get no click handler here.
    /// </summary>
    private void AddClick(UIWidget ui)
    {
        UIEventListener ul = UIEventListener.Get(ui.gameObject);
        ul.onClick = ItemClick;
    }

    private void ItemClick(GameObject gameObject)
    {
        Normal(TabItems[CurrentSelect]);
    }


    private void Select(TabItem ti)
    {
        // With default depths, Select at 4 draws over Normal at 3.
        ti.NormalUI.depth = NormalDepth;
        ti.SelectUI.depth = SelectDepth;
    }

    private void Normal(TabItem ti)
    {
        ti.NormalUI.depth = NormalDepth;
        // Select drops to one below Normal, for example 2 under 3, so Normal shows.
        ti.SelectUI.depth = NormalDepth - 1;
    }
}
