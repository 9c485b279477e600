namespace CoreRack
{
    /// <summary>
    /// A piece that a drag pops: the piranha dragger shrinks its fruit as it passes.
    /// </summary>
    public class RackPieceDragger : RackPiece
    {
    }
}
