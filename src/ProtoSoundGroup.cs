// Placeholder: issue 6 gives it its behaviour.
public enum ProtoSoundGroup
{
    fx,
    music
}
