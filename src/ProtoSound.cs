/// <summary>
/// One sound event's data, as src/Data/Sounds.json lists it under the event's id: its group and
/// its length in seconds.
/// </summary>
public class ProtoSound
{
	public ProtoSoundGroup Group { get; set; }

	public float Length { get; set; }
}
