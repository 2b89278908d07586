/// <summary>
/// Items a player can use; GP indexes its item array with the first six, so they stay 0 to 5.
/// </summary>
public enum EnumItemType
{
	Hammer=0,
	BlueBrush=1,
	GreenBrush=2,
	PurpleBrush=3,
	RedBrush=4,
	YellowBrush=5,
	None=6
}
