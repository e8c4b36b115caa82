/*
 * Pairs the call's Alert with an array of EMCElement sections, each an id, name and text.
 */
using EMC.Api.Base.Models;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Integration.Models.Response.Utility
{
    public class ResponseEMCRecords
    {
        public Alert Alert { get; set; }

        public EMCElement[] EMCRecords { get; set; }
    }
}
