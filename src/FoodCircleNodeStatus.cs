/// <summary>
/// What a food circle node shows: Food (0, the default) or Plate (1).
/// </summary>
public enum FoodCircleNodeStatus
{
	Food,
	Plate,
}
