/*
 * Pairs the services settings with the service client used to send requests.
 */
namespace Wellezo.Zdk.Services.Common {
    public interface IServicesCommonPackage {
        ServicesSettings Settings { get; }
        IServiceClient Client { get; }
    }
}
