using System.Collections.Generic;

/// <summary>
/// A formation: one cell per aircraft.
/// </summary>
public class BonusGemSchedule
{
	public List<BonusGemCell> mGemCells = new List<BonusGemCell>();
}
