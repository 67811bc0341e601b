// Stand-in for the TapticEngine haptics plugin: there is no device to vibrate; the feedback asked for is kept.
using System.Collections.Generic;

public static class TapticEngine
{
	public static readonly List<string> triggered = new List<string>();

	public static void TriggerSuccess() { triggered.Add("Success"); }
	public static void TriggerWarning() { triggered.Add("Warning"); }
	public static void TriggerError() { triggered.Add("Error"); }
	public static void TriggerLight() { triggered.Add("Light"); }
	public static void TriggerMedium() { triggered.Add("Medium"); }
	public static void TriggerHeavy() { triggered.Add("Heavy"); }
	public static void TriggerSelectionChange() { triggered.Add("SelectionChange"); }
}
