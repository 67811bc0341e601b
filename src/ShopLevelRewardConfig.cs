/// <summary>
/// Pairs a user level with the reward id granted at that level.
/// </summary>
public class ShopLevelRewardConfig {

	public int Level { get; set; }
	public int RewardId { get; set; }
}
