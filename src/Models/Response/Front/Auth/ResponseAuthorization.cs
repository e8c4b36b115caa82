/*
 * Carries an Alert and a ProtocolAuthorization payload. Data starts as a new empty
 * ProtocolAuthorization, so a fresh instance has non-null Data. The explicit conversion from
 * ResponseLKAuthorization replaces it with the source's Data and copies its Alert.
 */
using Authentication.Models.Api.Response;
using Authentication.Models.Api.Shared;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Models.Response.Front.Auth
{
    public class ResponseAuthorization : IResponseBase
    {
        public Alert Alert { get; set; }

        public ProtocolAuthorization Data { get; set; } = new ProtocolAuthorization();

        public static explicit operator ResponseAuthorization(ResponseLKAuthorization obj)
        {
            ResponseAuthorization model = new ResponseAuthorization()
            {
                Alert = obj.Alert,

                Data = obj.Data
            };

            return model;
        }
    }
}
