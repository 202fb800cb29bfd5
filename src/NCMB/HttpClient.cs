/*
 * Declares a callback taking status code, response text and exception, and four HTTP method kinds.
 */
namespace NCMB
{
    internal delegate void HttpClientCallback(int statusCode, string responseData, NCMBException e);
}

namespace NCMB.Internal
{
    internal enum ConnectType
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
