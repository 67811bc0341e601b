/*
 * Group indices 0 to 3 for table, plate, food and gourmet. Max is their count, and ClassNames maps
 * each index to the class name to instantiate.
 */
using System.Collections.Generic;

public static class UnitGroup
{
	public const int Table = 0;
	public const int Plate = 1;
	public const int Food = 2;
	public const int Gourmet = 3;

	public static int Max = 4;

	public static Dictionary<int, string> ClassNames = new Dictionary<int, string>()
	{
		{ Table, "Table" },
		{ Plate, "Plate" },
		{ Food, "Food" },
		{ Gourmet, "Gourmet" },
	};
}
