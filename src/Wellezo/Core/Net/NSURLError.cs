namespace Wellezo.Core.Net
{
    /// <summary>
    /// Values match Foundation's NSURLErrorDomain codes and must keep these exact numbers to
    /// map native errors by cast. Every code is negative.
    /// </summary>
    public enum NSURLError
    {
        // Codes taken from https://developer.apple.com/library/ios/documentation/Cocoa/Reference/Foundation/Miscellaneous/Foundation_Constants/Reference/reference.html

        //@abstract The URL Loading System encountered an error it could not recover from.
        //@constant NSURLErrorUnknown               An unknown error occurred.
        //@constant NSURLErrorCancelled             An asynchronous load has been canceled.
        //@constant NSURLErrorBadURL                A malformed URL prevented a URL request from being initiated.
        //@constant NSURLErrorTimedOut              The connection timed out.
        //@constant NSURLErrorUnsupportedURL        The URL Loading System received a URL it does not support. For example, the URL may have an unrecognized scheme.
        //@constant NSURLErrorCannotFindHost        The host name for a URL could not be resolved.
        //@constant NSURLErrorCannotConnectToHost   The URL Loading System could not connect to the host.
        //@constant NSURLErrorNetworkConnectionLost
        //                                          The network connection was interrupted.
        //@constant NSURLErrorDNSLookupFailed       The connection failed because the URL Loading System could not resolve the host name of a proxy or host.
        //@constant NSURLErrorHTTPTooManyRedirects  The HTTP connection could not be loaded because it hit the web server's redirect limit.
        //@constant NSURLErrorResourceUnavailable   The connection failed because a requested resource could not be retrieved.
        //@constant NSURLErrorNotConnectedToInternet
        //                                          The connection failed because the device is not connected to the internet.
        //@constant NSURLErrorRedirectToNonExistentLocation
        //                                          The connection was redirected to a nonexistent location.
        //@constant NSURLErrorBadServerResponse     The connection received an invalid server response.
        //@constant NSURLErrorUserCancelledAuthentication
        //                                          The user cancelled authentication.
        //@constant NSURLErrorUserAuthenticationRequired
        //                                          Authentication is required to access a resource.
        //@constant NSURLErrorZeroByteResource      An asynchronous request for an URL load failed because the server sent it a zero-byte resource.
        //@constant NSURLErrorFileDoesNotExist      The requested file URL couldn't be found. (Corresponds to ENOENT POSIX errno.)
        //@constant NSURLErrorFileIsDirectory       The requested file URL is actually a directory. (Corresponds to EISDIR POSIX errno.)
        //@constant NSURLErrorNoPermissionsToReadFile
        //                                          Permission to read the requested file URL is denied. (Corresponds to EACCES POSIX errno.)
        //@constant NSURLErrorSecureConnectionFailed
        //                                          An attempt to establish a secure connection failed for reasons that can't be expressed more
        //                                          specifically (for example, an "unknown internal error").
        //@constant NSURLErrorServerCertificateHasBadDate
        //                                          A server certificate was rejected because its date was invalid.
        //@constant NSURLErrorServerCertificateUntrusted
        //                                          A server certificate was rejected because it was not issued by a trusted certification authority.
        //@constant NSURLErrorServerCertificateHasUnknownRoot
        //                                          A server certificate was rejected because it was not issued by a certification authority found in the OS's trust store.
        //@constant NSURLErrorServerCertificateNotYetValid
        //                                          A server certificate was rejected because it is not yet valid.
        //@constant NSURLErrorClientCertificateRejected
        //                                          A client certificate was rejected.
        //@constant NSURLErrorCannotLoadFromNetwork
        //                                          An asynchronous load of an URL could not completed because the device was in Airplane Mode.
        //@constant NSURLErrorCannotCreateFile      A download task couldn't be completed because a file could not be created, perhaps because a file with the same name already exists or the target folder is not writable.
        //@constant NSURLErrorCannotOpenFile        A download task couldn't be completed because a file could not be opened (in most download task use cases, this error should not occur).
        //@constant NSURLErrorCannotCloseFile       A download task couldn't be completed because a file could not be closed (in most download task use cases, this error should not occur).
        //@constant NSURLErrorCannotWriteToFile     A download task couldn't be completed because application lacks permission to write to a file or there's not enough available space.
        //@constant NSURLErrorCannotRemoveFile      A download task couldn't be completed because a file could not be removed (in most download task use cases, this error should not occur).
        //@constant NSURLErrorCannotMoveFile        A download task couldn't be completed because application lacks permission to rename a file or because a file by the same name already exists at the target path.
        //@constant NSURLErrorDownloadDecodingFailedMidStream A downloading resource was encoded such that it ne cannot be decoded -- for example, because the server advertised a gzip Content-Encoding but then served data that the zlib library cannot decompress.
        //@constant NSURLErrorDownloadDecodingFailedToComplete A downloaded resource was encoded such that it cannot be completely decoded. For example, a deflate stream may fail to inflate until well after all the data has been downloaded.

        NSURLErrorUnknown = -1,
        NSURLErrorCancelled = -999,
        /// <summary>
        /// From -1000 to -1014 are request and connection failures. The numbers are contiguous in
        /// this block.
        /// </summary>
        NSURLErrorBadURL = -1000,
        NSURLErrorTimedOut = -1001,
        NSURLErrorUnsupportedURL = -1002,
        NSURLErrorCannotFindHost = -1003,
        NSURLErrorCannotConnectToHost = -1004,
        NSURLErrorNetworkConnectionLost = -1005,
        NSURLErrorDNSLookupFailed = -1006,
        NSURLErrorHTTPTooManyRedirects = -1007,
        NSURLErrorResourceUnavailable = -1008,
        NSURLErrorNotConnectedToInternet = -1009,
        NSURLErrorRedirectToNonExistentLocation = -1010,
        NSURLErrorBadServerResponse = -1011,
        NSURLErrorUserCancelledAuthentication = -1012,
        NSURLErrorUserAuthenticationRequired = -1013,
        NSURLErrorZeroByteResource = -1014,
        /// <summary>
        /// The -1100 block covers file URL errors.
        /// </summary>
        NSURLErrorFileDoesNotExist = -1100,
        NSURLErrorFileIsDirectory = -1101,
        NSURLErrorNoPermissionsToReadFile = -1102,
        /// <summary>
        /// The -1200 block covers TLS failures. A mapping to WebError.SslError would key on this
        /// range.
        /// </summary>
        NSURLErrorSecureConnectionFailed = -1200,
        NSURLErrorServerCertificateHasBadDate = -1201,
        NSURLErrorServerCertificateUntrusted = -1202,
        NSURLErrorServerCertificateHasUnknownRoot = -1203,
        NSURLErrorServerCertificateNotYetValid = -1204,
        NSURLErrorClientCertificateRejected = -1205,
        /// <summary>
        /// -2000 stands alone: the load was blocked because the device cannot use the network.
        /// </summary>
        NSURLErrorCannotLoadFromNetwork = -2000,
        /// <summary>
        /// The -3000 block covers download task file and decoding errors. They are not network
        /// errors.
        /// </summary>
        NSURLErrorCannotCreateFile = -3000,
        NSURLErrorCannotOpenFile = -3001,
        NSURLErrorCannotCloseFile = -3002,
        NSURLErrorCannotWriteToFile = -3003,
        NSURLErrorCannotRemoveFile = -3004,
        NSURLErrorCannotMoveFile = -3005,
        NSURLErrorDownloadDecodingFailedMidStream = -3006,
        NSURLErrorDownloadDecodingFailedToComplete = -3007,
    }
}
