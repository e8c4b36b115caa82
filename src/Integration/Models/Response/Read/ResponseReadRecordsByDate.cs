/*
 * Pairs the call's Alert status with the list of records read.
 */
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Integration.Models.Response.Read
{
    public class ResponseReadRecordsByDate
    {
        public Alert Alert { get; set; }

        public ReadRecordsByDate Result { get; set; }
    }
}
