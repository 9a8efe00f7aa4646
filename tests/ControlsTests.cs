/*
 * Builds the game's UI controls on GameObjects made in code, with no lobby behind them, and checks
 * how each one reacts to messages, setters and elapsed engine time. The engine is shared through
 * the "Game" collection, and a couple of button checks first drive real lobby buttons through
 * Play. Time advances only through Host.Frame and Host.Run, so every timing assertion counts from
 * those calls. Results are read back from transforms, widget values, materials and the text from
 * Play.Log. Most tests destroy their objects at the end; the button test also resets the static
 * button and tutorial state it changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The UI controls on plain objects (they need no lobby; the engine is shared).
[Collection("Game")]
public class ControlsTests
{
    /// <summary>
    /// Exposes the protected mCurrentEvent and counts DoUpdate calls, so a test can see which event
    /// the bubble holds and how many updates ran while it was shown.
    /// </summary>
    class CountingBubble : TutorialBubble
    {
        public int Updates;
        public TutorialEvent Event { get { return mCurrentEvent; } }
        protected override void DoUpdate() { Updates++; }
    }

    /// <summary>
    /// A null parent leaves the new object at the scene root; otherwise it is reparented under the
    /// parent's transform.
    /// </summary>
    static GameObject Make(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    /// <summary>
    /// The UISprite gives an alpha tween a widget to act on. The tweener is disabled, so it stays
    /// at its start until a queue plays it, and its 0.3 s duration sets every timing in the queue
    /// test.
    /// </summary>
    static T Tween<T>(string name) where T : UITweener
    {
        GameObject go = Make(name, null);
        go.AddComponent<UISprite>();
        T t = go.AddComponent<T>();
        t.enabled = false;
        t.duration = 0.3f;
        return t;
    }

    [Fact]
    public void ButtonScalesPlaysAndDropsClicksInsideItsWindows()
    {
        // A lobby button clicked twice 0.2 s apart runs once; a click 0.7 s after the first runs.
        Play.NewGame();
        // Play.Click sends OnClick and then runs the given wait. This second click lands 0.2 s
        // after the first, inside the window, so it is dropped.
        Play.Click("Lobby/Main/BtnOption", 0.2f);
        Play.Click("Lobby/Main/BtnOption", 0.5f);
        // Options is at y 0 after the one accepted click; the third click comes 0.2 + 0.5 = 0.7 s
        // after the first, so it is taken and moves Options to 360.
        Assert.Equal(0f, Play.Find("Lobby/Main/Options").transform.localPosition.y);
        Play.Click("Lobby/Main/BtnOption", 0.5f);
        Assert.Equal(360f, Play.Find("Lobby/Main/Options").transform.localPosition.y);
        // The last accepted click is shared: another button 0.1 s after it is dropped, 0.3 s after it taken.
        Play.Click("Lobby/Main/BtnVip", 0.1f);
        Play.Click("Lobby/Main/BtnOption", 0.2f);
        // Gift at x 0 shows that BtnVip's click was taken. Options still at 360 shows that the
        // BtnOption click 0.1 s later was dropped, because the window runs from the last accepted
        // click on any button.
        Assert.Equal(new float[] { 0, 360 }, new float[] { Play.Find("Lobby/Gift").transform.localPosition.x,
            Play.Find("Lobby/Main/Options").transform.localPosition.y });
        // This click comes 0.1 + 0.2 = 0.3 s after the BtnVip click, so it is accepted and Options
        // returns to 0.
        Play.Click("Lobby/Main/BtnOption");
        Assert.Equal(0f, Play.Find("Lobby/Main/Options").transform.localPosition.y);

        int clicks = 0;
        GameObject b = Make("BtnT", null);
        KXButton btn = b.AddComponent<KXButton>();
        btn.buttonName = "T";
        btn.onSpineClick.Add(new EventDelegate(delegate { clicks++; }));
        // One frame lets the new button start, which is the moment the first click's window counts
        // from.
        Host.Frame(1f / 30);
        try
        {
            // The first click counts from the button's start, with the 0.25 s window.
            b.SendMessage("OnClick");
            Host.Run(0.3f);
            // The first OnClick fell within 0.25 s of start and was dropped; this one, 0.3 s
            // later, is the only one counted.
            b.SendMessage("OnClick");
            Assert.Equal(1, clicks);
            // The logged event line carries the buttonName "T".
            Assert.Contains("DCEvent.onEvent 点击T按钮", Play.Log());

            b.SendMessage("OnPress", true);
            Host.Run(0.3f);
            // A press grows the scale to 1.2 within 0.3 s and plays the click sound; the release
            // brings it back to 1.
            Assert.Equal(1.2f, b.transform.localScale.x, 3);
            Assert.Contains("Sound: SE_Button_Click", Play.Log());
            b.SendMessage("OnPress", false);
            Host.Run(0.3f);
            Assert.Equal(1f, b.transform.localScale.x, 3);

            // With the static buttonEnable off, this press and click do nothing, so clicks stays
            // at 1.
            KXButton.buttonEnable = false;
            b.SendMessage("OnPress", true);
            b.SendMessage("OnClick");
            Host.Run(0.3f);
            KXButton.buttonEnable = true;
            KXTutorial.Singleton.CurEvent = new TutorialEvent();
            KXTutorial.Singleton.CurEvent.mClickWithoutUI = true;
            b.SendMessage("OnPress", true);
            Host.Run(0.3f);
            // A tutorial event with mClickWithoutUI set suppresses the press scaling and the
            // sound. Since the log was last taken, no press has played a sound, yet OnClick still
            // counts, so clicks becomes 2.
            Assert.Equal(1f, b.transform.localScale.x, 3);
            Assert.DoesNotContain("Sound", Play.Log());
            Assert.Equal(1, clicks);
            b.SendMessage("OnClick");
            Assert.Equal(2, clicks);
            // Cleared so that the pulse checks below run without the tutorial event.
            KXTutorial.Singleton.CurEvent = null;

            // With the idle pulse on, a release settles at 1 and the pulse 0.9..1.1 resumes.
            btn.IsOpenScaleAnim = true;
            b.SendMessage("OnPress", true);
            Host.Run(0.3f);
            b.SendMessage("OnPress", false);
            Host.Run(0.2f);
            // lo starts above and hi below any expected scale, so the first frame sets both.
            // Thirty frames of 1/30 s cover one second of the pulse.
            float lo = 9, hi = 0;
            for (int i = 0; i < 30; i++)
            {
                Host.Frame(1f / 30);
                lo = Math.Min(lo, b.transform.localScale.x);
                hi = Math.Max(hi, b.transform.localScale.x);
            }
            Assert.Equal(0.9f, lo, 2);
            Assert.Equal(1.1f, hi, 2);
        }
        finally
        {
            // buttonEnable and the tutorial singleton are static or shared, so they are restored
            // even on failure. The extra frame lets the Destroy take effect.
            KXButton.buttonEnable = true;
            KXTutorial.Singleton.CurEvent = null;
            UnityEngine.Object.Destroy(b);
            Host.Frame(1f / 30);
        }
    }

    [Fact]
    public void CheckboxClickFlipsShowsMarkAndCallsBack()
    {
        GameObject c = Make("Check", null);
        KXCheckbox box = c.AddComponent<KXCheckbox>();
        GameObject mark = Make("Mark", c);
        box.MarkSprite = mark.AddComponent<UISprite>();
        List<object> calls = new List<object>();
        box.KXUIdelegate = delegate(object o) { calls.Add(o); };
        // Each CheckOnClick flips the state, shows or hides the mark, and passes the new state to
        // KXUIdelegate.
        box.CheckOnClick();
        Assert.True(mark.activeSelf);
        box.CheckOnClick();
        Assert.False(mark.activeSelf);
        box.SetCheckState(true);
        Assert.True(mark.activeSelf);
        // SetCheckState(true) shows the mark but does not call back, so only the two click states
        // are recorded.
        Assert.Equal(new object[] { true, false }, calls);
        box.CheckOnClick();
        Assert.False(mark.activeSelf);
        // The click after SetCheckState flips from true to false and calls back with false.
        Assert.Equal(false, calls[2]);
        UnityEngine.Object.Destroy(c);
    }

    [Fact]
    public void ProgressBarWidthsFollowProgressLessPadding()
    {
        GameObject p = Make("Bar", null);
        // The bar is activated only once both sprites are attached and their widths are set.
        p.SetActive(false);
        KXProgressBar bar = p.AddComponent<KXProgressBar>();
        UISprite bg = bar.ProgressBarBg = Make("Bg", p).AddComponent<UISprite>();
        UISprite en = bar.ProgressBarEnergy = Make("Energy", p).AddComponent<UISprite>();
        bg.width = en.width = 200;
        p.SetActive(true);
        bar.SetBgProgress(0.5f);
        bar.SetEnergyProgress(0.5f);
        // The numbers fit bg.width × progress − 4, with the energy bar using the background's
        // current width: 0.5 × 200 = 100 for the background, then 0.5 × 100 − 4 = 46.
        Assert.Equal(new int[] { 100, 46 }, new int[] { bg.width, en.width });
        bar.SetBgProgress(2f);
        bar.SetEnergyProgress(1.5f);
        // Progress above 1 acts as 1: the background is 200 and the energy bar is 200 − 4 = 196.
        Assert.Equal(new int[] { 200, 196 }, new int[] { bg.width, en.width });
        bar.SetEnergyProgress(0.02f);
        // 0.02 × 200 − 4 = 0, and the bar stays active.
        Assert.Equal(0, en.width);
        Assert.True(en.gameObject.activeSelf);
        bar.SetEnergyProgress(0.02f, true);
        // With the second argument true, a zero width hides the energy object; 0.03 gives 6 − 4 =
        // 2 and shows it again.
        Assert.False(en.gameObject.activeSelf);
        bar.SetEnergyProgress(0.03f, true);
        Assert.Equal(2, en.width);
        Assert.True(en.gameObject.activeSelf);
        bar.SetProgressBarBg("bar_red");
        Assert.Equal("bar_red", bg.spriteName);
        UnityEngine.Object.Destroy(p);
    }

    [Fact]
    public void TabDrawsTheSelectedTabsSelectAboveNormal()
    {
        KXUITab tab = Make("Tabs", null).AddComponent<KXUITab>();
        tab.TabGoItems = new GameObject[3];
        tab.CurrentSelect = 2;
        for (int i = 0; i < 3; i++)
        {
            tab.TabGoItems[i] = Make("Tab" + i, tab.gameObject);
            Make("Normal", tab.TabGoItems[i]).AddComponent<UIWidget>();
            Make("Select", tab.TabGoItems[i]).AddComponent<UIWidget>();
        }
        Host.Frame(1f / 30);
        List<string> depths = new List<string>();
        foreach (GameObject g in tab.TabGoItems)
        {
            depths.Add(g.transform.Find("Normal").GetComponent<UIWidget>().depth + "/" + g.transform.Find("Select").GetComponent<UIWidget>().depth);
        }
        // With CurrentSelect 2, every Normal gets depth 3. Select gets 2 on the other tabs and 4
        // on the selected one, which draws it above its Normal.
        Assert.Equal(new string[] { "3/2", "3/2", "3/4" }, depths);
        UnityEngine.Object.Destroy(tab.gameObject);
    }

    [Fact]
    public void ScrollViewStepsWrapsAutoSwitchesAndRecounts()
    {
        GameObject s = Make("Carousel", null);
        // The object stays inactive until every component and reference is in place; it has five
        // items under Content.
        s.SetActive(false);
        s.AddComponent<UIDragScrollView>();
        KXScrollViewUtil u = s.AddComponent<KXScrollViewUtil>();
        u.ScrollView = s.AddComponent<UIScrollView>();
        u.mUICenterOnChild = s.AddComponent<UICenterOnChild>();
        GameObject content = Make("Content", s);
        u.mUIWrapContent = content.AddComponent<UIWrapContent>();
        for (int i = 0; i < 5; i++)
        {
            Make("Item" + i, content);
        }
        s.SetActive(true);
        List<int> seen = new List<int>();
        u.mOnIndexChangeCallback = delegate(int i) { seen.Add(i); };
        u.OnLeftClick();
        u.OnRightClick();
        u.OnRightClick();
        u.IndexOffset = 4;
        u.mUICenterOnChild.CenterOn(content.transform.GetChild(3));
        // Left from index 0 wraps to 4, then right gives 0 and 1. With IndexOffset 4, centering
        // child 3 reports 2, which matches (3 + 4) mod 5.
        Assert.Equal(new int[] { 4, 0, 1, 2 }, seen);

        // Every 4 s to the right; a press pauses, its release waits 4 s again; touch off stops.
        seen.Clear();
        u.SetUpdateEnable(true);
        u.SetTouchEnabled(true);
        Host.Run(3.9f);
        // No step in the first 3.9 s; the step at 4 s falls within the next 0.2 s.
        Assert.Empty(seen);
        Host.Run(0.2f);
        s.SendMessage("OnPress", true);
        Host.Run(6);
        s.SendMessage("OnPress", false);
        Host.Run(3.9f);
        // Only the 4 s step (2 → 3) is seen. The 6 s press adds nothing, and after the release the
        // 4 s wait starts again.
        Assert.Equal(new int[] { 3 }, seen);
        Host.Run(0.2f);
        u.SetTouchEnabled(false);
        Host.Run(5);
        // 4 arrives 4 s after the release; once touch is disabled, the next 5 s add nothing.
        Assert.Equal(new int[] { 3, 4 }, seen);

        u.Index = 0;
        u.Remove(0);
        u.OnLeftClick();
        Assert.Equal(4, content.transform.childCount);
        // After Remove(0), four children remain, and left from index 0 wraps to the last of them,
        // 3.
        Assert.Equal(3, seen[2]);
        UnityEngine.Object.Destroy(s);
    }

    [Fact]
    public void TweenQueuePlaysOneAfterAnotherThenCallsBackOnce()
    {
        TweenAlpha a = Tween<TweenAlpha>("A");
        a.to = 0;
        TweenScale sc = Tween<TweenScale>("S");
        sc.to = new Vector3(2, 2, 2);
        TweenPosition p = Tween<TweenPosition>("P");
        p.to = new Vector3(5, 0, 0);
        int done = 0;
        KXGoUITweerQueue.Build(new Queue<GameObject>(new GameObject[] { a.gameObject, sc.gameObject, p.gameObject }), delegate { done++; }).GoPlay();
        Host.Run(0.2f);
        // At 0.2 s only the alpha tween is running; the scale tween has not started.
        Assert.Equal(1f, sc.transform.localScale.x);
        Host.Run(0.3f);
        Assert.Equal(0f, a.GetComponent<UISprite>().alpha);
        // At 0.5 s the alpha tween has finished, the scale tween is midway and the position tween
        // is still waiting; the callback has not run.
        Assert.InRange(sc.transform.localScale.x, 1.1f, 1.9f);
        Assert.Equal(0f, p.transform.localPosition.x);
        Assert.Equal(0, done);
        Host.Run(1.5f);
        Assert.Equal(new float[] { 2, 5 }, new float[] { sc.transform.localScale.x, p.transform.localPosition.x });
        // By 2 s all three tweens have reached their targets, and the callback has run exactly
        // once.
        Assert.Equal(1, done);

        // An object without tweens and a null entry are skipped: the rest plays, then the callback runs.
        TweenPosition rest = Tween<TweenPosition>("Rest");
        rest.to = new Vector3(5, 0, 0);
        GameObject plain = Make("Plain", null);
        KXGoUITweerQueue.Build(new Queue<GameObject>(new GameObject[] { plain, null, rest.gameObject }), delegate { done++; }).GoPlay();
        Host.Run(0.2f);
        Assert.Equal(1, done);
        Host.Run(0.3f);
        // With the object without tweens and the null entry skipped, the queue finishes 0.3 s
        // after GoPlay, and done goes from 1 to 2.
        Assert.Equal(new float[] { 2, 5 }, new float[] { done, rest.transform.localPosition.x });

        // A queue of tweeners: each starts when the one before ends, then the callback.
        a.from = 0;
        a.to = 1;
        sc.to = new Vector3(3, 3, 3);
        KXGoUITweerQueue.Build(new Queue<UITweener>(new UITweener[] { a, sc }), delegate { done++; }).UtPlay();
        Host.Run(0.2f);
        Assert.InRange(a.GetComponent<UISprite>().alpha, 0.1f, 0.9f);
        // UtPlay starts the scale tween from its current 2 only after the 0.3 s alpha tween ends,
        // so at 0.2 s the scale is unchanged.
        Assert.Equal(2f, sc.transform.localScale.x);
        Host.Run(0.5f);
        Assert.Equal(new float[] { 1, 3, 3 }, new float[] { a.GetComponent<UISprite>().alpha, sc.transform.localScale.x, done });
        // The loop destroys each component's GameObject; plain.transform stands in for the object
        // that has no tween.
        foreach (Component c in new Component[] { a, sc, p, rest, plain.transform })
        {
            UnityEngine.Object.Destroy(c.gameObject);
        }
    }

    [Fact]
    public void TutorialBubbleUpdatesWhileShownAndStopsOnHide()
    {
        CountingBubble bub = Make("Bubble", null).AddComponent<CountingBubble>();
        TutorialEvent e = new TutorialEvent();
        bub.SetParam(e);
        Host.Run(0.5f);
        Assert.Same(e, bub.Event);
        // SetParam stores the event and starts updates: 15 in 0.5 s, which fits one DoUpdate per
        // 1/30 s frame.
        Assert.Equal(15, bub.Updates);
        bub.Hide();
        Host.Run(0.5f);
        // After Hide, no more updates run.
        Assert.Equal(15, bub.Updates);
        UnityEngine.Object.Destroy(bub.gameObject);
    }

    [Fact]
    public void FxGivesItsShaderAndFeedsItEachFrame()
    {
        foreach (Type k in new Type[] { typeof(UISprite), typeof(UnityEngine.UI.Image), typeof(Renderer) })
        {
            GameObject g = Make("FX", null);
            Component target = g.AddComponent(k);
            FX fx = g.AddComponent<FX>();
            fx.Alpha = 0.3f;
            fx.Speed = 2;
            Host.Frame(1f / 30);
            // The material is read where each target kind keeps it: sharedMaterial for a Renderer,
            // material for a widget or Image.
            Material m = target is Renderer ? ((Renderer)target).sharedMaterial : target is UIWidget ? ((UIWidget)target).material : ((UnityEngine.UI.Image)target).material;
            Assert.Equal("KX/FX_Distortion", m.shader.name);
            // _Alpha reads 1 − Alpha (0.7) and _Speed equals Speed.
            Assert.Equal(new double[] { 0.7, 1, 2, 0.052 }, new double[] { Math.Round(m.GetFloat("_Alpha"), 3), m.GetFloat("_Distortion"), m.GetFloat("_Speed"), Math.Round(m.GetFloat("TurnToLiquid"), 3) });
            if (target is UIWidget)
            {
                UIWidget w = (UIWidget)target;
                Material shared = new Material(Shader.Find("Sprites/Default"));
                fx.SharedMaterial = shared;
                fx.Alpha = 0.6f;
                Host.Frame(1f / 30);
                // With SharedMaterial set, the widget uses that material, which gets the FX shader
                // and _Alpha 1 − 0.6 = 0.4.
                Assert.Same(shared, w.material);
                Assert.Equal("KX/FX_Distortion", shared.shader.name);
                Assert.Equal(0.4f, shared.GetFloat("_Alpha"), 3);
                fx.ActiveChange = false;
                fx.Alpha = 0;
                fx.SharedMaterial = null;
                Host.Frame(1f / 30);
                // With ActiveChange off and SharedMaterial cleared, the widget gets a third
                // material that still uses the FX shader, with _Alpha 0.
                Assert.True(w.material != shared && w.material != m);
                Assert.Equal("KX/FX_Distortion", w.material.shader.name);
                Assert.Equal(0f, w.material.GetFloat("_Alpha"));
            }
            UnityEngine.Object.Destroy(g);
        }
    }
}
