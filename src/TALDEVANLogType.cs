/// <summary>
/// The kind of a log message; it prints by member name.
/// </summary>
public enum TALDEVANLogType
{
	kInfo,
	kWarn,
	kErr
}
