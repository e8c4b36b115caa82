/*
 * Pairs the call's Alert status with the protocols found by their ids.
 */
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Integration.Models.Response.Read
{
    public class ResponseReadProtocolsByProtocolIds
    {
        public Alert Alert { get; set; }

        public ReadProtocolsByProtocolIdsResult Result { get; set; }
    }
}
