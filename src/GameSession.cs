using CoreRack;

// Placeholder: issue 5 gives it its behaviour.
public static class GameSession
{
    public static Rack Rack { get { throw new System.NotImplementedException("issue 5"); } }
    public static RackView RackView { get { throw new System.NotImplementedException("issue 5"); } }
}
