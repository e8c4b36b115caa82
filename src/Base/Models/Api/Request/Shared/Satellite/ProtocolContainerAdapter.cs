/*
 * Protocol-level satellite data: a list of visual data entries, each listing categories.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Visual;

namespace EMCAdapter.Base.Models.Api.Request.Shared.Satellite
{
    public class ProtocolContainerAdapter
    {
        public List<VisualDataAdapter> VisualDatas { get; set; }
    }
}
