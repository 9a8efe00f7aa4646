/*
 * Builds one fighter from its Gang.csv row by looking up its hero, armor, skill and optional pet
 * rows. It then overlays the levels, exp and ownership saved in PlayerPrefs and computes the
 * totals with Count. Every setter writes the whole seven-field state back through Save, but none
 * of them calls Count, so FinalHp, FinalAtk, FinalDef and CombatPower keep the values from the
 * last Count call.
 */
using System.Globalization;
using CsvHelper;
using UnityEngine;

/// <summary>
/// A fighter: hero, armor, skill and up to two pets (Gang.csv and the part tables), with its saved state
/// (PlayerPrefs Gang_&lt;id&gt;, see PlayerInfo.cs). Count() sums the parts' Hp/Atk/Def at their levels.
/// </summary>
public class Gang
{
	public int Id;
	public int SuperManId;
	public int SkillId;
	public bool IsAvailability;
	public bool IsBuy;
	public float Price;
	public int PurchaseUnitId;
	public int RmbPurchaseId;
	public float UpgradeSkillPrice;
	public int UpgradeSkillUnit;
	public float ExpLeft;
	public SuperManModel SuperManM;
	public ArmorModel ArmorM;
	public SkillModel SkillM;
	public PetModel LeftPetM;
	public PetModel RightPetM;
	public float FinalHp;
	public float FinalAtk;
	public float FinalDef;
	public float CombatPower;

	public Gang(CsvRow r)
	{
		CsvMgr csv = CsvMgr.GetInstance();
		Id = r.Int("Id");
		SuperManId = r.Int("SuperManId");
		SkillId = r.Int("SkillId");
		IsAvailability = r.Bool("IsAvailability");
		IsBuy = r.Bool("IsBuy");
		Price = r.Float("Price");
		PurchaseUnitId = r.Int("PurchaseUnitId");
		RmbPurchaseId = r.Int("RmbPurchaseId");
		UpgradeSkillPrice = r.Float("UpgradeSkillPrice");
		UpgradeSkillUnit = r.Int("UpgradeSkillUnit");
		SuperManM = new SuperManModel(csv.Find("SuperMan.csv", SuperManId));
		ArmorM = new ArmorModel(csv.Find("Armor.csv", r.Int("ArmorId")));
		SkillM = new SkillModel(csv.Find("Skill.csv", SkillId));
		LeftPetM = BuildPet(r.Int("LeftPetId"));
		RightPetM = BuildPet(r.Int("RightPetId"));

		// With no saved entry, GetString returns an empty string, which splits into one field; any
		// field count other than seven is ignored the same way, so IsBuy from the table, each
		// part's starting level of 1 and an ExpLeft of 0 are kept.
		string[] s = PlayerPrefs.GetString("Gang_" + Id).Split(',');
		if (s.Length == 7)
		{
			IsBuy = s[0] == "1";
			ArmorM.Level = int.Parse(s[1]);
			// Read with the invariant culture to match Save, so "12.5" parses the same whatever
			// the device's locale.
			ExpLeft = float.Parse(s[2], CultureInfo.InvariantCulture);
			SkillM.Level = int.Parse(s[3]);
			SuperManM.Level = int.Parse(s[4]);
			// A saved pet level is applied only when that slot has a pet; an empty slot saves as 0
			// and that 0 is dropped here.
			SetPetLevel(LeftPetM, int.Parse(s[5]));
			SetPetLevel(RightPetM, int.Parse(s[6]));
		}
		Count();
	}

	private static PetModel BuildPet(int id)
	{
		// Id 0 in the row means an empty pet slot, which stays null from here on.
		return id == 0 ? null : new PetModel(CsvMgr.GetInstance().Find("Pet.csv", id));
	}

	private static void SetPetLevel(PetModel pet, int level)
	{
		if (pet != null)
		{
			pet.Level = level;
		}
	}

	public void Save()
	{
		// Field order, which the constructor reads back by index: bought flag, armor level, exp,
		// skill level, hero level, left pet level, right pet level. For example,
		// "1,3,12.5,2,4,0,0" is an owned fighter with armor 3, 12.5 exp, skill 2, hero 4 and no
		// pets.
		string state = (IsBuy ? "1," : "0,") + ArmorM.Level + "," + ExpLeft.ToString(CultureInfo.InvariantCulture) + "," + SkillM.Level
			+ "," + SuperManM.Level + "," + (LeftPetM != null ? LeftPetM.Level : 0) + "," + (RightPetM != null ? RightPetM.Level : 0);
		PlayerPrefs.SetString("Gang_" + Id, state);
		// The endless-mode flag is raised on the first save made while PlayerInfo reports endless
		// mode open, and it is not lowered here.
		if (PlayerPrefs.GetInt("IS_BATTLE_ENDLESSOPEN") == 0 && PlayerInfo.Singleton.EndlessModeIsOpen)
		{
			PlayerPrefs.SetInt("IS_BATTLE_ENDLESSOPEN", 1);
		}
	}

	/// <summary>
	/// Final values = the sum of each part's Hp/Atk/Def at its level; combat power weighs them 0.2/1/0.5.
	/// </summary>
	public void Count()
	{
		GangPart[] parts = { SuperManM, ArmorM, SkillM, LeftPetM, RightPetM };
		FinalHp = FinalAtk = FinalDef = 0;
		foreach (GangPart p in parts)
		{
			if (p != null)
			{
				FinalHp += p.Stat("Hp");
				FinalAtk += p.Stat("Atk");
				FinalDef += p.Stat("Def");
			}
		}
		// For example, Hp 1000, Atk 200 and Def 100 give 200 + 200 + 50 = 450.
		CombatPower = FinalHp * 0.2f + FinalAtk + FinalDef * 0.5f;
	}

	public string GetValue()
	{
		return "Gang " + Id + " " + SuperManM.Name + " Lv" + SuperManM.Level + ", " + ArmorM.Name + " Lv" + ArmorM.Level
			+ " Exp" + ExpLeft + ", " + SkillM.Name + " Lv" + SkillM.Level + ", pet Lv" + (LeftPetM != null ? LeftPetM.Level : 0)
			+ "/" + (RightPetM != null ? RightPetM.Level : 0) + ": Hp " + FinalHp + " Atk " + FinalAtk + " Def " + FinalDef + " CP " + CombatPower;
	}

	public void SetArmorLevel(int level)
	{
		ArmorM.Level = level;
		Save();
	}

	public void SetSuperManLevel(int level)
	{
		SuperManM.Level = level;
		Save();
	}

	public void SetSkillLevel(int level)
	{
		SkillM.Level = level;
		Save();
	}

	public void SetLeftPetLevel(int level)
	{
		SetPetLevel(LeftPetM, level);
		Save();
	}

	public void SetRightPetLevel(int level)
	{
		SetPetLevel(RightPetM, level);
		Save();
	}

	public void UpgradeArmorLevel()
	{
		SetArmorLevel(ArmorM.Level + 1);
	}

	public void UpgradeSkillLevel()
	{
		SetSkillLevel(SkillM.Level + 1);
	}

	public void UpdateExpLeft(float exp)
	{
		ExpLeft = exp;
		Save();
	}
}

/// <summary>
/// A fighter part from its table row: Stat(key) = key + keyUp × (Level - 1), e.g. Hp 500, HpUp 50 at level 3 is 600.
/// </summary>
public class GangPart
{
	public int Id;
	public string Name;
	public int Level = 1;
	public int MaxLevel;
	private CsvRow mRow;

	public GangPart(CsvRow r)
	{
		mRow = r;
		Id = r.Int("Id");
		Name = r.Str("Name");
		MaxLevel = r.Int("MaxLevel");
	}

	public float Stat(string key)
	{
		return mRow.Float(key) + mRow.Float(key + "Up") * (Level - 1);
	}
}
