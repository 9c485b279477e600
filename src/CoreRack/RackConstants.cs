namespace CoreRack
{
    // Placeholder: issue 5 gives it its behaviour.
    public static class RackConstants
    {
        public enum VerticalDirection
        {
            Vertical,
            Horizontal
        }
    }
}
