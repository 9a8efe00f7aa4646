// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Gang
{
    public ArmorModel ArmorM;
    public float CombatPower;
    public void Count() { }
    public float ExpLeft;
    public float FinalAtk;
    public float FinalDef;
    public float FinalHp;
    public string GetValue() { return default(string); }
    public int Id;
    public bool IsAvailability;
    public bool IsBuy;
    public PetModel LeftPetM;
    public float Price;
    public int PurchaseUnitId;
    public int RmbPurchaseId;
    public void SetArmorLevel(int level) { }
    public void SetLeftPetLevel(int level) { }
    public void SetRightPetLevel(int level) { }
    public void SetSkillLevel(int level) { }
    public void SetSuperManLevel(int level) { }
    public int SkillId;
    public SkillModel SkillM;
    public int SuperManId;
    public SuperManModel SuperManM;
    public void UpdateExpLeft(float exp) { }
    public void UpgradeArmorLevel() { }
    public void UpgradeSkillLevel() { }
    public float UpgradeSkillPrice;
    public int UpgradeSkillUnit;
}
