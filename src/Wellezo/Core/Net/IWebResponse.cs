/*
 * Read-only view of a response: body as text and as bytes, an integer status and headers.
 */
using System.Collections.Generic;

namespace Wellezo.Core.Net {
    public interface IWebResponse {
        string Text { get; }
        byte[] Bytes { get; }
        int Status { get; }
        Dictionary<string, string> Headers { get; }
    }
}
