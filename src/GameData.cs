using System.Collections;
using CsvHelper;
using UnityEngine;

/// <summary>
/// The config tables (Resources/Data/*.csv) and the player's state (PlayerPrefs, see PlayerInfo.cs). Game calls
/// Load() once at start.
/// </summary>
public class GameData
{
	private static GameData mSingleton;

	public static GameData Singleton
	{
		get
		{
			if (mSingleton == null)
			{
				mSingleton = new GameData();
			}
			return mSingleton;
		}
	}

	public GangContainer GangContainer;
	public StageContainer EasyStageContainer;
	public StageInfo CurrentStage;
	public BossConfig CurrentBC;
	public PopupContainer PopContainer;
	public MissionContainer MissionContainer;
	public LotteryContainer LotteryCard;
	public LuckDrawContainer LuckDraw;
	public GiftCodeContainer GcContainer;
	public MaterialPackage MaterialPackage = new MaterialPackage();
	// Set by Game from the server; null while unknown.
	public ServerTime STime;
	// Items the enemies may drop, by stage (Endless-WaveItems.csv).
	public ArrayList WaveItems;

	public Gang CurrentGang
	{
		get { return GangContainer.CurrentGang; }
	}

	public PetModel CurrentPetModel
	{
		get { return CurrentGang.LeftPetM; }
	}

	public void Load()
	{
		CsvMgr csv = CsvMgr.GetInstance();
		csv.Load("Base-ArmorUp.csv", r => new ArmorUpgRequirement(r));
		foreach (string table in new string[] { "Goods.csv", "Exp.csv", "SuperMan.csv", "Armor.csv", "Skill.csv", "Pet.csv" })
		{
			csv.Load(table, r => r);
		}
		// A new player starts with the exp cards of Exp.csv's StartQty.
		foreach (CsvRow r in csv.CsvParserCollection["Exp.csv"] as ArrayList)
		{
			if (PlayerPrefs.GetInt("Goods_" + r.Int("Id"), -1) < 0)
			{
				PlayerPrefs.SetInt("Goods_" + r.Int("Id"), r.Int("StartQty"));
			}
		}
		csv.Load("GiftBag.csv", r => new BigGiftBag(r));
		GangContainer = new GangContainer(csv.Load("Gang.csv", r => new Gang(r)));
		EasyStageContainer = new StageContainer();
		EasyStageContainer.StageList = csv.Load("EasyStage.csv", r => new StageInfo(r));
		CurrentStage = EasyStageContainer.StageList[0] as StageInfo;
		CurrentBC = csv.Load("BossConfig.csv", r => new BossConfig(r))[0] as BossConfig;
		PopContainer = new PopupContainer(csv.Load("Popup.csv", r => new PopupConfig(r)));
		MissionContainer = new MissionContainer(csv.Load("Mission.csv", r => new MissionModel(r)));
		LotteryCard = new LotteryContainer(csv.Load("Lottery.csv", r => new RewardModel(r)));
		LuckDraw = new LuckDrawContainer(csv.Load("LuckDraw.csv", r => new RewardModel(r)));
		GcContainer = new GiftCodeContainer(csv.Load("GiftCode.csv", r => r));
		WaveItems = csv.Load("Endless-WaveItems.csv", r =>
		{
			WaveItemInfo w = new WaveItemInfo();
			w.stageID = r.Int("stageID");
			w.ItemId = r.Int("ItemId");
			w.Rate = r.Float("Rate");
			return w;
		});
	}

	/// <summary>
	/// A fresh set of lottery cards (LotteryCard stays the same object).
	/// </summary>
	public void Lottery()
	{
		LotteryCard.Draw();
	}
}
