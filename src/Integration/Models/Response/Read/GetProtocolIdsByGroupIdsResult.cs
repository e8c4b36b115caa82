using System.Collections.Generic;

namespace EMCAdapter.Api.Integration.Models.Response.Read
{
    /// <summary>
    /// Protocol ids for each patient and each of its asked group ids.
    /// </summary>
    public class GetProtocolIdsByGroupIdsResult
    {
        public Dictionary<string, Dictionary<string, HashSet<string>>> GroupProtocolIds { get; set; }
    }
}
