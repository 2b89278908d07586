/// <summary>
/// Three level difficulties: Easy, Middle and Hard hold the values 0, 1 and 2.
/// </summary>
public enum EnumLevelDifficult
{
	Easy,
	Middle,
	Hard
}
