/*
 * Fills one mission row from a MissionModel and hands the go and claim buttons to GoListener and
 * TakenListener. SetMission must run before Take, because Take calls into the stored model.
 */
using System;
using UnityEngine;

/// <summary>
/// One mission row: name, progress and reward, with a claim button once finished and a go button before.
/// </summary>
public class KXMissionItem : KXUI
{
    public UILabel NameLabel;
    public UILabel ProgressLabel;
    public UILabel RewardLabel;
    public GameObject GoBtn;
    public GameObject TakeBtn;

    public Action<KXMissionItem> GoListener;
    public Action<KXMissionItem> TakenListener;

    private MissionModel mMissionModel;

    public MissionModel MissionModel
    {
        get { return mMissionModel; }
    }

    public void SetMission(MissionModel model)
    {
        mMissionModel = model;
        NameLabel.text = model.Name;
        // Progress is capped for display; for example, progress 12 with target 10 shows as 10/10.
        ProgressLabel.text = Mathf.Min(model.Progress, model.Target) + "/" + model.Target;
        RewardLabel.text = model.BonusItem + "*" + model.Qty;
        SetGOActive(TakeBtn, model.IsFinished);
        SetGOActive(GoBtn, !model.IsFinished);
    }

    public void Go()
    {
        if (GoListener != null)
        {
            GoListener(this);
        }
    }

    public void Take()
    {
        // TakenListener hears only of claims that the model's Take accepts; the row itself is not
        // refreshed here.
        if (mMissionModel.Take() && TakenListener != null)
        {
            TakenListener(this);
        }
    }
}
