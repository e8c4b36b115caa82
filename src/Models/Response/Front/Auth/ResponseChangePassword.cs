/*
 * Exposes only an Alert; the explicit conversion from ResponseLKChangePassword builds a new
 * instance and copies the source's Alert into it, with nothing else carried over.
 */
using Authentication.Models.Api.Response;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Models.Response.Front.Auth
{
    public class ResponseChangePassword : IResponseBase
    {
        public Alert Alert { get; set; }

        public static explicit operator ResponseChangePassword(ResponseLKChangePassword obj)
        {
            ResponseChangePassword model = new ResponseChangePassword()
            {
                Alert = obj.Alert
            };

            return model;
        }
    }
}
