/// <summary>
/// LuckyDrawWeaponCount is the lucky draw's purchase unit: diamonds (10001).
/// </summary>
public enum MissionStruct { LuckyDrawWeaponCount = 10001 }
