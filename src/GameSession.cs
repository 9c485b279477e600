using CoreRack;

/// <summary>
/// The board of the running game: the rack and its view set themselves here when they wake.
/// </summary>
public static class GameSession
{
	public static Rack Rack { get; set; }

	public static RackView RackView { get; set; }
}
