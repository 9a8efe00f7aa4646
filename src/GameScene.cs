// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class GameScene : MonoBehaviour
{
    public int CurrentRound;
    public GameMode GameMode { get; set; }
    public float GameTimeScale { get; set; }
    public bool invisible(Vector3 position) { return default(bool); }
    public float MaxViewX;
    public Battle mBattle;
    public SuperMan mSuperMan;
    public void OnGameUninitialize() { }
    public GamePreload PreloadStuff { get; set; }
    public void ResetSignal() { }
    public void SetGameTimeScale(float scale) { }
    public void ShowReadyGo() { }
    public bool SignalCheck() { return default(bool); }
    public static GameScene Singleton { get; set; }
    public Vector3 SuperStayPoint { get; set; }
    public float TimeDelta { get; set; }
    public enum SpawnCond { Time, TimeAndWave }
    public enum SpawnPoint { TopCenter }
}
