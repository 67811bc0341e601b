/// <summary>
/// What a plate is filled with: None (0, the default), Food or Gourmet.
/// </summary>
public enum PlateFillType
{
	None,
	Food,
	Gourmet,
}
