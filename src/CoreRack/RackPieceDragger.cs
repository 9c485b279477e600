namespace CoreRack
{
    // Placeholder: issue 5 gives it its behaviour.
    public class RackPieceDragger : RackPiece
    {
    }
}
