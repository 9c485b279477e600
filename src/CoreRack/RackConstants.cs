namespace CoreRack
{
    /// <summary>
    /// Constants of the rack.
    /// </summary>
    public static class RackConstants
    {
        /// <summary>
        /// The line a splitter splits along.
        /// </summary>
        public enum VerticalDirection
        {
            Vertical,
            Horizontal
        }
    }
}
