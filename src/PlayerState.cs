/// <summary>
/// Which way the town player walks.
/// </summary>
public enum PlayerState {
	idle,
	left,
	right
}
