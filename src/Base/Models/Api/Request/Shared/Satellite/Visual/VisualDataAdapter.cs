/*
 * One visual data entry of a protocol, holding its list of categories.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Visual.Shared;

namespace EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Visual
{
    public class VisualDataAdapter
    {
        public List<CategoriAdapter> Categories { get; set; }
    }
}
