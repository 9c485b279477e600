/*
 * Defines service requests: JSON and string calls take a URI, a method and parameters, each
 * returns a ServiceClientResult task, and SetSession replaces the default session.
 */
using Wellezo.Core.Net;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Wellezo.Zdk.Services.Common {
    public interface IServiceClient {
        bool HasUserAuth{get;}
        ServiceSession Session { get; }

        Task<ServiceClientResult<Dictionary<string, object>>> RequestJson(
            string uri,
            WebMethod method,
            Dictionary<string, object> requestParams);

        /// <summary>
        /// Overload that adds an explicit session argument alongside the URI, method and
        /// parameters.
        /// </summary>
        Task<ServiceClientResult<Dictionary<string, object>>> RequestJson(
            string uri,
            WebMethod method,
            Dictionary<string, object> requestParams,
            ServiceSession overrideSession);

        Task<ServiceClientResult<string>> RequestString(
            string uri,
            WebMethod method,
            Dictionary<string, object> requestParams);

        /// <summary>
        /// String counterpart of the session-taking JSON overload, with identical arguments.
        /// </summary>
        Task<ServiceClientResult<string>> RequestString(
            string uri,
            WebMethod method,
            Dictionary<string, object> requestParams,
            ServiceSession overrideSession);

        void SetSession(ServiceSession session);
    }
}
