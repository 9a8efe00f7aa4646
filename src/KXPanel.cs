/*
 * Base class for lobby panels. A panel is hidden by moving its local x to HideV3X and shown by
 * moving it to ShowV3X, and each move then calls the PanelShow or PanelHide hook for subclasses.
 * RegisterToLobby must be called before SwitchUI, ShowUI or HideUI, since each of them does
 * nothing without a lobby. Those requests are wrapped as UIParams and sent to Lobby.UIInvoke.
 */
using UnityEngine;
/// <summary>
/// 基本Panel
/// 
/// 1.所有面板声明结构为totalPanel/selfPanel的结构，总Panel负责注册和全局的数据，自己面板中保存自己的数据，并提供方法供总面板调用
///   所有的面板共用一个总面板，订阅面板的变化
/// </summary>
public class KXPanel : KXUI
{
    
    /// <summary>
    /// Depth levels for SetDepth.
    /// </summary>
    protected const int DEPTH_BOTTOM = 1;
    protected const int DEPTH_MID = 5;
    protected const int DEPTH_TOP = 10 ;
    
    protected UIPanel UIPanel;
    protected Lobby mLobby;

    /// <summary>
    /// UI id and lobby reference are set together by RegisterToLobby.
    /// </summary>
    protected int UiId;
    protected object PanelParams;
    
    /// <summary>
    /// UIPanel is cached, and the panel is moved to the hidden position as soon as it wakes.
    /// </summary>
    protected override void UIAwake()
    {
        UIPanel = GetComponent<UIPanel>();
        InitHidePosition();
    }

    public void RegisterToLobby(Lobby lobby, int uiId)
    {
        UiId = uiId;
        mLobby = lobby;
    }
    
    public virtual void SetParams(object o)
    {
        PanelParams = o;
    }

	/// <summary>
	/// Does nothing when the object has no UIPanel.
	/// </summary>
	public void SetDepth(int depth)
	{
		if(UIPanel != null)
		{
			UIPanel.depth = depth;
		}
	}

    private void InitHidePosition()
    {
        thisTransform.localPosition = new Vector3(HideV3X, thisTransform.localPosition.y);
    }

    public virtual string GetBackgroundSpriteName()
    {
        return null;
    }

    protected override void Show()
    {
        
        // Position is written only when x differs. PanelShow is still called on every Show.
        if (thisTransform.localPosition.x != ShowV3X)
            thisTransform.localPosition = new Vector3(ShowV3X, thisTransform.localPosition.y);
        PanelShow();
    }

    protected override void Hide()
    {
        
        if (thisTransform.localPosition.x != HideV3X)
            thisTransform.localPosition = new Vector3(HideV3X, thisTransform.localPosition.y);
        PanelHide();
    }

    protected virtual void PanelShow()
    {
        
    }
    
    protected virtual void PanelHide()
    {
        
    }

    protected virtual void SwitchUI(int id, object o = null)
    {
        if (mLobby != null)
        {
            mLobby.UIInvoke(new UIParams(id, UICallbackStatus.SWITCH, o));
        }
    }

    protected virtual void ShowUI(int id, object o = null)
    {
        if (mLobby != null)
        {
            mLobby.UIInvoke(new UIParams(id, UICallbackStatus.SHOW, o));
        }
    }

    protected virtual void HideUI(int id, object o = null)
    {
        if (mLobby != null)
        {
            mLobby.UIInvoke(new UIParams(id, UICallbackStatus.HIDE, o));
        }
    }

    /// <summary>
    /// Unlike the UI requests, this uses mLobby without a null check, so it needs RegisterToLobby
    /// first.
    /// </summary>
    public void ShowToast(string text)
    {
        mLobby.ShowToast(text);
    }
}
