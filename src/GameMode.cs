// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class GameMode
{
    public GameMode() { }
    public virtual int GetDiffLevel() { return default(int); }
    public virtual GameMode.GameType GetGameType() { return default(GameMode.GameType); }
    public virtual float GetRecommendCombatPower() { return default(float); }
    public virtual StageDifficulty GetSDifficulty() { return default(StageDifficulty); }
    public virtual string GetStageBg() { return default(string); }
    public virtual List<WaveItemInfo> GetStageItems() { return default(List<WaveItemInfo>); }
    public virtual void LoadGame() { }
    protected List<AircraftGroupSpawnSchedule> mAircraftGroup2Spawns;
    protected List<AircraftGroupSpawnSchedule> mAircraftWave2Spawns;
    protected List<AircraftSpawnSchedule> mAllAircraftSpawnSchedules;
    public virtual void ReconstructStage() { }
    public enum GameType { BossMode, Endless }
}
