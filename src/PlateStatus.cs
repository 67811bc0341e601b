/// <summary>
/// Integer codes for a plate's lock state, stored in Plate.plateStatus and plateData.status.
/// </summary>
public static class PlateStatus
{
	public static int None = 0;
	public static int Lock = 1;
	public static int Unlock = 2;
}
