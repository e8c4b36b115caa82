/*
 * Holds the caller's auth key and converts explicitly to RequestLKAuthExit by copying AuthKey,
 * which defaults to an empty string rather than null.
 */
using Authentication.Models.Api.Request;
using System.ComponentModel.DataAnnotations;

namespace EMCAdapter.Api.Models.Request.Front.Auth
{
    public class RequestAuthExit
    {
        public string AuthKey { get; set; } = string.Empty;

        public static explicit operator RequestLKAuthExit(RequestAuthExit obj)
        {
            RequestLKAuthExit model = new RequestLKAuthExit()
            {
                AuthKey = obj.AuthKey
            };

            return model;
        }
    }
}
