namespace VelvaLia.Util.API
{
    /// <summary>
    /// How a pool grows when it is empty: not at all, by one, or by its initial size.
    /// </summary>
    public enum PoolExpandType
    {
        NONE,
        INCREMENT,
        DOUBLE
    }
}
