/*
 * Pairs the call's Alert with the RecordResult returned for a record write.
 */
using EMCAdapter.Base.Models.Api.Response;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Integration.Models.Response.Write
{
    public class ResponseWriteRecord
    {
        public Alert Alert { get; set; }

        public RecordResult Result { get; set; }
    }
}
