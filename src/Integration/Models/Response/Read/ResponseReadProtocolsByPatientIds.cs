/*
 * Pairs the call's Alert status with the per-patient protocols result.
 */
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Integration.Models.Response.Read
{
    public class ResponseReadProtocolsByPatientIds
    {
        public Alert Alert { get; set; }

        public ReadProtocolsByPatientIdsResult Result { get; set; }
    }
}
