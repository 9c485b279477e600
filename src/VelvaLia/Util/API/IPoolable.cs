namespace VelvaLia.Util.API
{
    /// <summary>
    /// A component that TALDEVANPoolableManager keeps in its pool and tells of each pool event.
    /// </summary>
    public interface IPoolable
    {
        int GetInitialPoolSize();

        PoolExpandType GetPoolExpandType();

        void OnPoolCreate();

        void OnPoolGet();

        void OnPoolStart();

        void OnRepool();
    }
}
