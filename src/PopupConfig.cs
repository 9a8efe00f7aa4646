using System.Collections.Generic;
using CsvHelper;

/// <summary>
/// A gift popup (Popup.csv): layout PopType 0/1/2, claim area ClickRect, and the gift bags it offers in turn.
/// </summary>
public class PopupConfig
{
	public enum ClickArea { Nomal = 0, Big = 1 }

	public enum PopupType { VIPCard = 0, StageADPack = 1, VipPack = 2 }

	public int Id;
	public int PopType;
	public int ClickRect;
	public bool IsFinger;
	public int PopSequence;
	public int CloseStyle;
	public bool Enabled;
	public List<int> PackageList = new List<int>();

	public PopupConfig(CsvRow r)
	{
		Id = r.Int("Id");
		PopType = r.Int("PopType");
		ClickRect = r.Int("ClickRect");
		IsFinger = r.Bool("IsFinger");
		PopSequence = r.Int("PopSequence");
		CloseStyle = r.Int("CloseStyle");
		Enabled = r.Bool("Enabled");
		foreach (string id in r.Str("PackageList").Split(';'))
		{
			PackageList.Add(int.Parse(id));
		}
	}
}
