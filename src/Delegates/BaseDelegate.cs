using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Delegates
{
    /// <summary>
    ///     Runs to check for valid <paramref name="key" /> an <paramref name="authKey" />, to indicate
    ///     <paramref name="alert" /> if any validation problems occur.
    ///     Return true if valid, false otherwise.
    /// </summary>
    internal delegate bool CheckKeyDelegate(string key, string authKey, out Alert alert);
    
    /// <summary>
    ///     Runs to check for valid <paramref name="key" /> an <paramref name="authKey" />, to indicate
    ///     <paramref name="alert" /> if any validation problems occur, and <paramref name="userId" /> of the
    ///     requesting user.
    ///     Return true if valid, false otherwise.
    /// </summary>
    internal delegate bool CheckAuthKeyDelegate(string key, string authKey, out uint? userId, out Alert alert);

}
