/*
 * Fills one tab's UIGrid with mission rows of a single MissionType and keeps those rows in step
 * with MissionContainer. KXMissionPanel must link itself through SetMissionPanel so row callbacks
 * can reach it. UIStart builds the rows once. UpdateData rebinds the existing rows. TakenCallback
 * removes or refreshes a row after its reward is claimed.
 */
using UnityEngine;
using System.Collections;

public class KXMissionContent : KXUI
{
	public string MissionType;
	public UIGrid Grid;
	public GameObject NetStatusGo;
	
	private KXMissionPanel mKXMissionPanel;
	
	private bool status;
	
	protected override void UIStart ()
	{
		// Types "4" and "3" depend on server time; without STime the network notice shows and no
		// rows are built. Status also stops later UpdateData calls.
		if (MissionType == "4" || MissionType == "3") {//网络时间获取不成功隐藏
			status = GameData.Singleton.STime == null;
		} else {
			status = false;
		}
		
		SetGOActive (NetStatusGo, status);
		
		if (!status) {
			
			ArrayList missions = GameData.Singleton.MissionContainer.getMissionList (MissionType);
			
			if (missions != null) {
				int cnt = missions.Count;
				for (int i = 0; i < cnt; i ++) {
					
					MissionModel mModel = missions [i] as MissionModel;
					// Only missions that are open and whose reward has not been taken get a row.
					if (mModel.IsOpen && !mModel.IsGetReward) {
						GameObject obj = KXUI.BuildAndAddChild (Grid.gameObject, KXItemUIStruct.PREFAB_UI_ITEM_MISSION);
						
						if (obj != null && mModel != null) {
							KXMissionItem item = obj.GetComponent<KXMissionItem> ();
							item.SetMission (mModel);
							item.GoListener = GoCallback;
							item.TakenListener = TakenCallback;
						}
					}
				}
				
				// Asks the grid to lay out its children again after rows are added.
				Grid.repositionNow = true;
			}
		}
	}
	
	public void UpdateData ()
	{
		
		if (!status) {
			ArrayList missions = GameData.Singleton.MissionContainer.getMissionList (MissionType);
			// Rebinds by position: the child at index i gets the mission at index i of the current
			// list.
			int cnt = Grid.transform.childCount;
			for (int i = 0; i < cnt; i ++) {
				GameObject obj = Grid.transform.GetChild (i).gameObject;
				KXMissionItem item = obj.GetComponent<KXMissionItem> ();
				if (item != null) {
					item.SetMission (missions [i] as MissionModel);
				}
			}
		}
	}
	
	public void SetMissionPanel (KXMissionPanel m)
	{
		this.mKXMissionPanel = m;
	}

	/// <summary>
	/// Forwards the mission's SwitchId to the panel, which routes it to a mode entry or a UI
	/// switch.
	/// </summary>
	void GoCallback (KXMissionItem mi)
	{
		if (mKXMissionPanel != null) {
			mKXMissionPanel.SwitchPanel (mi.MissionModel.SwitchId);
		}
	}
	
	/// <summary>
	/// Finds the row whose MissionId matches the claimed mission.
	/// </summary>
	void TakenCallback (KXMissionItem mi)
	{
		int cnt = Grid.transform.childCount;
		// Read before UpdateData rebinds the row to the next mission of its chain.
		MissionModel taken = mi.MissionModel;
		
		for (int i = 0; i < cnt; i ++) {
			GameObject obj = Grid.transform.GetChild (i).gameObject;
			KXMissionItem item = obj.GetComponent<KXMissionItem> ();
			if (item != null && mi.MissionModel.MissionId == item.MissionModel.MissionId) {
				
				if (obj != null) {
					
					ArrayList list = GameData.Singleton.MissionContainer.getAllMissionList (MissionType);
					int index = 0;
					
					// Counts every mission of this type that shares the claimed mission's
					// ActionID. For example, with 2 such missions the rows are rebound; with 0 the
					// row is destroyed and the grid repositioned.
					foreach (MissionModel model in list) {
						if (model.ActionID == mi.MissionModel.ActionID) {
							index ++;
						}
					}
					
					if (index == 0) {
						Destroy (obj);
						Grid.repositionNow = true;
					} else {
						UpdateData ();
					}
					
					if (mKXMissionPanel != null) {
						mKXMissionPanel.UpdateNotification ();
					}
					mKXMissionPanel.ShowToast ("[ffffff]" + taken.BonusItem + "[ffff00]*" + taken.Qty);
				}
				
				break;
			}
		}
	}
}
