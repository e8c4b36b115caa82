/*
 * Pairs the call's Alert status with the protocol ids found per patient and group.
 */
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Integration.Models.Response.Read
{
    public class ResponseGetProtocolIdsByGroupIds
    {
        public Alert Alert { get; set; }

        public GetProtocolIdsByGroupIdsResult Result { get; set; }
    }
}
