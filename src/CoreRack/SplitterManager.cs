namespace CoreRack
{
    // Placeholder: issue 5 gives it its behaviour.
    public class SplitterManager
    {
        public void RemoveSplitter(SplitterModifier modifier, bool animate) { throw new System.NotImplementedException("issue 5"); }
    }
}
