/*
 * Plain data holder for a level with count and prevCountDiff values; it has no behaviour.
 */
using UnityEngine;

public class PlateCountConfig
{
	public int level;
	public int count;
	public int prevCountDiff;
}
