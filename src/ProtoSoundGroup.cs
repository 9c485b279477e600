/// <summary>
/// The group a sound event belongs to, so that effects can be stopped without the music.
/// </summary>
public enum ProtoSoundGroup
{
	fx,
	music
}
