// The `controls` command: each UI control of the game on plain objects, driven over a few frames, printing what it did.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Controls
{
    /// <summary>
    /// Counts its own DoUpdate calls, so the bubble test can compare the count before and after
    /// Hide.
    /// </summary>
    class Bubble : TutorialBubble
    {
        public int Frames;
        protected override void DoUpdate() { Frames++; }
    }

    /// <summary>
    /// Holds only the root objects made by Make; children are not listed because destroying a root
    /// in Unity also destroys its children.
    /// </summary>
    static List<GameObject> sMade = new List<GameObject>();
    /// <summary>
    /// Start time that At measures from; it is reset before each timed part, so every timestamp is
    /// relative to that part.
    /// </summary>
    static float sT0;

    /// <summary>
    /// With a parent, the new object is only attached under it. Without one, it is kept across
    /// level loads and recorded in sMade so the end of Run can destroy it.
    /// </summary>
    static GameObject Make(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            return go;
        }
        // kept when the game, booting, loads its first level
        UnityEngine.Object.DontDestroyOnLoad(go);
        sMade.Add(go);
        return go;
    }

    static string F(float v)
    {
        // The invariant culture keeps the decimal point a dot under any locale, so 0.5 prints as
        // "0.50".
        return v.ToString("0.00", CultureInfo.InvariantCulture);
    }

    static string At()
    {
        // For example, with sT0 at 10 and Time.time at 11.5, this gives "@1.50".
        return "@" + F(Time.time - sT0);
    }

    // the log lines since the last call that start with one of the words
    static string Log(params string[] words)
    {
        // The method group l.StartsWith is the test, so a line is kept if it starts with any of
        // the words. Matching lines keep their order, and the rest are left out of the result.
        List<string> r = Host.TakeLog().FindAll(delegate(string l) { return Array.Exists(words, l.StartsWith); });
        return r.Count > 0 ? string.Join(" | ", r.ToArray()) : "none";
    }

    static string Pulse(GameObject go)
    {
        // lo starts at 9 and hi at 0, so the first sample sets both while the scale stays below 9.
        float lo = 9, hi = 0;
        // Thirty frames of 1/30 s sample one second of simulated time. The result reads like
        // "0.95..1.05".
        for (int i = 0; i < 30; i++)
        {
            Host.Frame(1f / 30);
            lo = Math.Min(lo, go.transform.localScale.x);
            hi = Math.Max(hi, go.transform.localScale.x);
        }
        return F(lo) + ".." + F(hi);
    }

    public static void Run()
    {
        // Takes the log lines left by earlier commands, so the Log calls below see only what this
        // run causes.
        Host.TakeLog();
        int clicks = 0;
        GameObject b = Make("BtnDemo", null);
        KXButton btn = b.AddComponent<KXButton>();
        btn.buttonName = "Demo";
        btn.onSpineClick.Add(new EventDelegate(delegate { clicks++; }));
        Host.Frame(1f / 30);
        for (int i = 0; i < 2; i++)
        {
            b.SendMessage("OnPress", true);
            Host.Run(0.3f);
            Console.Write((i == 0 ? "KXButton: press -> " : "  IsOpenScaleAnim on: press -> ") + F(b.transform.localScale.x) + ", log: " + Log("Sound"));
            b.SendMessage("OnPress", false);
            Host.Run(0.3f);
            Console.WriteLine("; release -> " + (i == 0 ? F(b.transform.localScale.x) : "pulse " + Pulse(b)));
            btn.IsOpenScaleAnim = true;
        }
        // Each gap is waited before a click. The click counts as run only if the onSpineClick
        // delegate raised clicks.
        foreach (float gap in new float[] { 0, 0.2f, 0.4f, 0.3f, 0.3f })
        {
            Host.Run(gap);
            int before = clicks;
            b.SendMessage("OnClick");
            Console.WriteLine("  click +" + F(gap) + "s -> " + (clicks > before ? "ran, log: " + Log("DCEvent") : "dropped"));
        }
        Host.Run(0.6f);
        // buttonEnable is static and so affects every KXButton, which is why it is set back to
        // true right after the check.
        KXButton.buttonEnable = false;
        b.SendMessage("OnPress", true);
        b.SendMessage("OnClick");
        Console.WriteLine("  buttonEnable false: press and click -> sound " + Log("Sound") + ", clicks run " + clicks);
        KXButton.buttonEnable = true;
        KXTutorial.Singleton.CurEvent = new TutorialEvent();
        KXTutorial.Singleton.CurEvent.mClickWithoutUI = true;
        b.SendMessage("OnPress", true);
        Console.WriteLine("  tutorial step clicking without UI: press -> sound " + Log("Sound"));
        KXTutorial.Singleton.CurEvent = null;

        GameObject c = Make("Checkbox", null);
        KXCheckbox box = c.AddComponent<KXCheckbox>();
        box.MarkSprite = Make("Mark", c).AddComponent<UISprite>();
        box.KXUIdelegate = delegate(object o) { Console.Write(" delegate(" + o + ")"); };
        Console.Write("KXCheckbox:");
        for (int i = 0; i < 2; i++)
        {
            box.CheckOnClick();
            Console.Write(" mark " + box.MarkSprite.gameObject.activeSelf + ";");
        }
        box.SetCheckState(true);
        Console.WriteLine(" SetCheckState(true) -> mark " + box.MarkSprite.gameObject.activeSelf);

        GameObject p = Make("Bar", null);
        // The object stays inactive while its sprites are wired. Unity delays Awake of components
        // added to an inactive object until it is activated, so that code sees ProgressBarBg and
        // ProgressBarEnergy already set.
        p.SetActive(false);
        KXProgressBar bar = p.AddComponent<KXProgressBar>();
        UISprite bg = bar.ProgressBarBg = Make("Bg", p).AddComponent<UISprite>();
        UISprite en = bar.ProgressBarEnergy = Make("Energy", p).AddComponent<UISprite>();
        bg.width = en.width = 200;
        p.SetActive(true);
        bar.SetBgProgress(0.5f);
        bar.SetEnergyProgress(0.5f);
        Console.Write("KXProgressBar (200 wide): bg 0.5 -> " + bg.width + ", energy 0.5 -> " + en.width);
        bar.SetEnergyProgress(0.03f, true);
        Console.Write("; 0.03 hiding -> " + en.width + " shown " + en.gameObject.activeSelf);
        bar.SetEnergyProgress(0.8f, true);
        Console.WriteLine("; 0.8 -> " + en.width + " shown " + en.gameObject.activeSelf);

        KXUITab tab = Make("Tabs", null).AddComponent<KXUITab>();
        // The array is sized first and filled in the loop. Each tab gets Normal then Select
        // children, so GetComponentsInChildren returns them in that order as w[0] and w[1]; the
        // tab object itself has no UIWidget.
        tab.TabGoItems = new GameObject[3];
        tab.CurrentSelect = 1;
        Console.Write("KXUITab (tab 1 selected), Normal/Select depths:");
        for (int i = 0; i < 3; i++)
        {
            tab.TabGoItems[i] = Make("Tab" + i, tab.gameObject);
            Make("Normal", tab.TabGoItems[i]).AddComponent<UIWidget>();
            Make("Select", tab.TabGoItems[i]).AddComponent<UIWidget>();
        }
        Host.Frame(1f / 30);
        foreach (GameObject g in tab.TabGoItems)
        {
            UIWidget[] w = g.GetComponentsInChildren<UIWidget>();
            Console.Write(" " + w[0].depth + "/" + w[1].depth);
        }

        GameObject s = Make("Carousel", null);
        // The object is inactive while the scroll parts and the five items are built, so its
        // components first wake up with everything in place.
        s.SetActive(false);
        s.AddComponent<UIDragScrollView>();
        KXScrollViewUtil util = s.AddComponent<KXScrollViewUtil>();
        util.ScrollView = s.AddComponent<UIScrollView>();
        util.mUICenterOnChild = s.AddComponent<UICenterOnChild>();
        GameObject content = Make("Content", s);
        util.mUIWrapContent = content.AddComponent<UIWrapContent>();
        for (int i = 0; i < 5; i++)
        {
            Make("Item" + i, content);
        }
        s.SetActive(true);
        // The callback prints each new index, and adds a timestamp only while AutoSwitch is on.
        util.mOnIndexChangeCallback = delegate(int i) { Console.Write(" " + i + (util.AutoSwitch ? At() : "")); };
        Console.Write("\nKXScrollViewUtil (5 items): right x2, left x3 ->");
        // Each letter sends one message: two right clicks, then three left clicks.
        foreach (char d in "RRLLL")
        {
            util.SendMessage(d == 'R' ? "OnRightClick" : "OnLeftClick");
        }
        Console.Write("; child 3 centred, offset 4 ->");
        util.IndexOffset = 4;
        util.mUICenterOnChild.CenterOn(content.transform.GetChild(3));
        Console.Write("\n  auto 9 s ->");
        // The auto-switch timestamps count from here.
        sT0 = Time.time;
        util.SetUpdateEnable(true);
        util.SetTouchEnabled(true);
        // Nine seconds of auto switching, then a five-second hold, then 4.5 seconds after release,
        // then five seconds with touch off.
        Host.Run(9);
        Console.Write("; pressed 5 s, released 4.5 s ->");
        s.SendMessage("OnPress", true);
        Host.Run(5);
        s.SendMessage("OnPress", false);
        Host.Run(4.5f);
        util.SetTouchEnabled(false);
        Host.Run(5);
        Console.Write("; touch off 5 s; Remove(0), left from 0 ->");
        util.Index = 0;
        util.Remove(0);
        util.OnLeftClick();

        Console.Write("\nKXGoUITweerQueue:");
        // In the second list no "TweenPlain" type exists, so that object joins the queue with no
        // tweener.
        foreach (string list in new string[] { "Alpha,Scale,Position", "Alpha,Plain,Position" })
        {
            string[] names = list.Split(',');
            Queue<GameObject> q = new Queue<GameObject>();
            foreach (string n in names)
            {
                GameObject g = Make(n, null);
                // Type.GetType with the "Stubs" assembly name returns null for an unknown type
                // instead of throwing.
                Type k = Type.GetType("Tween" + n + ", Stubs");
                if (k != null)
                {
                    UITweener tw = (UITweener)g.AddComponent(k);
                    // A disabled component gets no Update from Unity, so the tweener stays still
                    // until something enables it.
                    tw.enabled = false;
                    tw.duration = 0.3f;
                }
                q.Enqueue(g);
            }
            Console.Write("\n  queue " + list + " ->");
            sT0 = Time.time;
            KXGoUITweerQueue.Build(q, delegate { Console.Write(" callback" + At()); }).GoPlay();
            // 1.3 s covers three 0.3 s tweens played one after another (0.9 s) with time to spare.
            Host.Run(1.3f);
            // The object names double as log prefixes, so only lines from these tweens are shown.
            Console.Write(" (played: " + Log(names) + ")");
        }

        Bubble bub = Make("Bubble", null).AddComponent<Bubble>();
        bub.SetParam(new TutorialEvent());
        Host.Run(0.5f);
        Console.Write("\nTutorialBubble: DoUpdate in 0.5 s: " + bub.Frames);
        bub.Hide();
        Host.Run(0.5f);
        Console.WriteLine(", after Hide and 0.5 s more: " + bub.Frames);

        GameObject x = Make("FX", null);
        x.AddComponent<UISprite>();
        FX fx = x.AddComponent<FX>();
        // Set before the frame, so the material read after it reflects the alpha of 0.3.
        fx.Alpha = 0.3f;
        Host.Frame(1f / 30);
        Material m = fx.material;
        Console.Write("FX (Alpha 0.3) on a sprite: " + m.shader.name + " _Alpha " + F(m.GetFloat("_Alpha")) + " TurnToLiquid " + F(m.GetFloat("TurnToLiquid")));
        Material shared = new Material(Shader.Find("Sprites/Default"));
        fx.SharedMaterial = shared;
        Host.Frame(1f / 30);
        // The identity check shows whether the given material itself is used, not a copy.
        Console.Write("\n  SharedMaterial given: in use " + (fx.material == shared) + ", shader " + shared.shader.name);
        fx.SharedMaterial = null;
        Host.Frame(1f / 30);
        Console.WriteLine("; cleared: a fresh one " + (fx.material != shared && fx.material != m));

        foreach (GameObject g in sMade)
        {
            UnityEngine.Object.Destroy(g);
        }
        sMade.Clear();
        Host.Frame(1f / 30);
    }
}
