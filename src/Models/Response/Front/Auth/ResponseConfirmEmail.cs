/*
 * Exposes only an Alert; the explicit conversion from ResponseLKConfirmEmail builds a new instance
 * and copies the source's Alert into it, with nothing else carried over.
 */
using Authentication.Models.Api.Response;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Models.Response.Front.Auth
{
    public class ResponseConfirmEmail : IResponseBase
    {
        public Alert Alert { get; set; }

        public static explicit operator ResponseConfirmEmail(ResponseLKConfirmEmail obj)
        {
            ResponseConfirmEmail model = new ResponseConfirmEmail()
            {
                Alert = obj.Alert
            };

            return model;
        }
    }
}
