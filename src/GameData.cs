// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class GameData
{
    public BossConfig CurrentBC;
    public Gang CurrentGang { get; set; }
    public PetModel CurrentPetModel { get; set; }
    public StageInfo CurrentStage;
    public StageContainer EasyStageContainer;
    public GangContainer GangContainer;
    public GiftCodeContainer GcContainer;
    public void Lottery() { }
    public LotteryContainer LotteryCard;
    public LuckDrawContainer LuckDraw;
    public MaterialPackage MaterialPackage;
    public MissionContainer MissionContainer;
    public PopupContainer PopContainer;
    public static GameData Singleton { get; set; }
    public ServerTime STime;
    public ArrayList WaveItems;
}
