// Placeholder: issue 6 gives it its behaviour.
public class ProtoSound
{
}
