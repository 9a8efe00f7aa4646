// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class EndlessManager
{
    public EnemyIdSchedule GetEnemyID(Aircraft.Tiers tier, int round) { return default(EnemyIdSchedule); }
    public BonusGemSchedule GetEnemySetup(int formation) { return default(BonusGemSchedule); }
    public EndlessCF GetRoundDiff(int round) { return default(EndlessCF); }
    public NewCrewSchedule GetRoundSchedule(int round, int wave, int crew) { return default(NewCrewSchedule); }
    public void OnGameInitialized() { }
    public void PreloadLoadBonusGemSetup() { }
    public void Shuffle(int round) { }
    public static EndlessManager Singleton { get; set; }
}
