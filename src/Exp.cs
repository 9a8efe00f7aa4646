/*
 * Maps an exp card type to the first Exp.csv row whose Type cell equals the enum name, and reads
 * or writes the player's stock of that card in PlayerPrefs.
 */
using System.Collections;
using CsvHelper;
using UnityEngine;

/// <summary>
/// An experience card (Exp.csv); Qty is the player's stock, PlayerPrefs Goods_&lt;id&gt;.
/// </summary>
public class Exp
{
	public enum Type { SMALL, MEDIUM, LARGE }

	public int Id;
	public string Name;
	public float ExpValue;

	public int Qty
	{
		get { return PlayerPrefs.GetInt("Goods_" + Id); }
		set { PlayerPrefs.SetInt("Goods_" + Id, value); }
	}

	public static Exp Build(Exp.Type type)
	{
		foreach (CsvRow r in CsvMgr.GetInstance().CsvParserCollection["Exp.csv"] as ArrayList)
		{
			if (r.Str("Type") == type.ToString())
			{
				Exp exp = new Exp();
				exp.Id = r.Int("Id");
				exp.ExpValue = r.Float("ExpValue");
				exp.Name = KXMaterial.GetName(exp.Id);
				return exp;
			}
		}
		// No row carries that type's name.
		return null;
	}
}
