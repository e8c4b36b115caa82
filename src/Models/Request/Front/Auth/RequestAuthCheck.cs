/*
 * Holds the caller's auth key and converts explicitly to RequestLKAuthCheck by copying AuthKey,
 * which defaults to an empty string rather than null.
 */
using Authentication.Models.Api.Request;
using System.ComponentModel.DataAnnotations;

namespace EMCAdapter.Api.Models.Request.Front.Auth
{
    public class RequestAuthCheck
    {
        public string AuthKey { get; set; } = string.Empty;

        public static explicit operator RequestLKAuthCheck(RequestAuthCheck obj)
        {
            RequestLKAuthCheck model = new RequestLKAuthCheck()
            {
                AuthKey = obj.AuthKey
            };

            return model;
        }
    }
}
