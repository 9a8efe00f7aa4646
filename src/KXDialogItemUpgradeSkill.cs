using UnityEngine;

/// <summary>
/// Skill upgrade dialog content: the fighter's skill and the upgrade price; the upgrade button calls KXUIdelegate.
/// At max level only the level shows: no price, no upgrade button.
/// </summary>
public class KXDialogItemUpgradeSkill : KXUI
{
    public UILabel SkillName;
    public UILabel SkillLevel;
    public UILabel Price;
    public GameObject UpgradeGo;

    private Gang mGang;

    public void SetGang(Gang gang)
    {
        mGang = gang;
        SkillName.text = gang.SkillM.Name;
        SkillLevel.text = "等级 " + gang.SkillM.Level + "/" + gang.SkillM.MaxLevel;
        Price.text = KXMaterial.GetName(gang.UpgradeSkillUnit) + " " + gang.UpgradeSkillPrice;
        bool upgradable = gang.SkillM.Level < gang.SkillM.MaxLevel;
        SetGOActive(Price.gameObject, upgradable);
        SetGOActive(UpgradeGo, upgradable);
    }

    public void Upgrade()
    {
        if (KXUIdelegate != null)
        {
            KXUIdelegate(mGang);
        }
        SetGang(mGang);
    }
}
