namespace VelvaLia.Signals.Api
{
    /// <summary>
    /// Emits signals by name.
    /// </summary>
    public interface IESPSignalManager
    {
        void EmitSignal(string signalName);
    }
}
