using UnityEngine;

/// <summary>
/// One fighter in the armor upgrade list: its icon and name, with marks for selected and going into battle.
/// </summary>
public class KXArmorListItem : KXUI
{
    public UISprite Icon;
    public UILabel NameLabel;
    public GameObject SelectMark;
    public GameObject AttackMark;

    private bool mIsSelect;
    private bool mIsAttack;

    public bool IsSelect
    {
        get { return mIsSelect; }
        set
        {
            mIsSelect = value;
            SetGOActive(SelectMark, value);
        }
    }

    public bool IsAttack
    {
        get { return mIsAttack; }
        set
        {
            mIsAttack = value;
            SetGOActive(AttackMark, value);
        }
    }

    public void SetData(SuperManModel model)
    {
        Icon.spriteName = ResourceNameUtil.BuildResourceName(model.Id, ResourceCatelog.SUPERMAN, ResourceDetail.ICON);
        NameLabel.text = model.Name;
    }
}
