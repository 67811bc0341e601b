// A dish's foodStatus: 1 being made, 2 on its plate, where the player can move it, 3 going round the table.
public static class FoodStatus
{
	public static int Object = 2;
}
