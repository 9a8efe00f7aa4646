// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Game : MonoBehaviour
{
    public static Game.GameMode _GameMode;
    public void CalcViewSize() { }
    public bool ChangeAudio() { return default(bool); }
    public void ComplaintTel() { }
    public void ExitGame() { }
    public int GameAreaW;
    public Game._GameVersion GameVersion { get; set; }
    public bool IsDianxin() { return default(bool); }
    public bool IsInCurrentState(GameState.States state) { return default(bool); }
    public void LogError(string msg) { }
    public void MoreGame() { }
    public static Camera NGUICamera;
    public string PurchaseCDTime;
    public bool RMBPay(int productId, Action<int, BigGiftBag> callback) { return default(bool); }
    public Game.SecondCallback SCallback3;
    public static float SceneHeight;
    public static float SceneWidth;
    public static Vector2 SceneZero;
    public void SetSpriteName(UISprite sprite, string spriteName) { }
    public static Game Singleton { get; set; }
    public float StandardAspectH;
    public void StartCountDownExtremeTime() { }
    public void StopCountDownExtremeTime() { }
    public void SwitchSceneAsyncWaitSignal(string sceneName, Action resetSignal, Func<bool> signalCheck, bool showLoading) { }
    public static Vector3 Up;
    public enum GameMode { BossMode, Endless, Story }
    public delegate void SecondCallback(string text);
    public enum _GameVersion { TV }
}
