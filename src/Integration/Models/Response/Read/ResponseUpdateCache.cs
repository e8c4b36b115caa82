/*
 * Reply to a cache rebuild, carrying only an Alert and no result body.
 */
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Integration.Models.Response.Read
{
    public class ResponseUpdateCache
    {
        public Alert Alert { get; set; }
    }
}
