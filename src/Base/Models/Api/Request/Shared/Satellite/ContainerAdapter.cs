/*
 * Satellite values attached to an event or clarification, grouped by kind: concept values carry a
 * library and id, and the four unit kinds each carry a unit and public id.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Table;

namespace EMCAdapter.Base.Models.Api.Request.Shared.Satellite
{
    public class ContainerAdapter
    {
        public List<ValueConceptAdapter> ValueConcepts { get; set; }

        public List<ValueUnitAdapter> ValueUnits { get; set; }

        public List<ValueRangeUnitAdapter> ValueRangeUnits { get; set; }

        public List<ValueRatioUnitAdapter> ValueRatioUnits { get; set; }

        public List<ValueRatio2UnitAdapter> ValueRatio2Units { get; set; }
    }
}
