namespace VelvaLia.State.Api
{
    /// <summary>
    /// A state of the game with its lifecycle calls.
    /// </summary>
    public interface IESPGameState
    {
        bool Active { get; }

        string StateName { get; }

        void Initialize();

        void OnEnter();

        void Update();

        void FixedUpdate();

        void LateUpdate();

        void OnExit();
    }
}
