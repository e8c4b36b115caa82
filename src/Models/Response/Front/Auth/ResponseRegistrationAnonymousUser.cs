/*
 * Carries an Alert and a ProtocolRegistrationAnonymousUser payload. Data starts as a new empty
 * instance, so a fresh response has non-null Data. The explicit conversion from
 * ResponseLKRegistrationAnonymousUser replaces that default with the source's Data and copies its
 * Alert, so the result holds whatever Data the source held.
 */
using Authentication.Models.Api.Response;
using Authentication.Models.Api.Shared;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Models.Response.Front.Auth
{
    public class ResponseRegistrationAnonymousUser : IResponseBase
    {
        public Alert Alert { get; set; }

        public ProtocolRegistrationAnonymousUser Data { get; set; } = new ProtocolRegistrationAnonymousUser();

        public static explicit operator ResponseRegistrationAnonymousUser(ResponseLKRegistrationAnonymousUser obj)
        {
            ResponseRegistrationAnonymousUser model = new ResponseRegistrationAnonymousUser()
            {
                Alert = obj.Alert,

                Data = obj.Data
            };

            return model;
        }
    }
}
