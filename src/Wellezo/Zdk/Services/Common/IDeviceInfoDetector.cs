/*
 * Exposes read-only device details: client id, operating system, model and unique identifier.
 */
namespace Wellezo.Zdk.Services.Common
{
    public interface IDeviceInfoDetector
    {
        ClientId ClientId { get; }
        string OperatingSystem { get; }
        string DeviceModel { get; }
        string DeviceUniqueIdentifier { get; }
    }
}
