/*
 * Pairs the call's Alert with a Record, the same type RequestFormalizeRecord carries.
 */
using EMCAdapter.Base.Models.Api.Request;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Integration.Models.Response.Utility
{
    public class ResponseFormalizeRecord
    {
        public Alert Alert { get; set; }

        public Record Record { get; set; }
    }
}
