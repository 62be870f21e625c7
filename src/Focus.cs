/// <summary>
/// Focus states from Default through Cancel, Default being zero.
/// </summary>
public enum Focus
{
	Default,
	Unfocused,
	Focused,
	Hold,
	Return,
	Cancel
}
