/*
 * A unit entry for ValueRatioUnits, as a numeric unit and public id.
 */
namespace EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Table
{
    public class ValueRatioUnitAdapter
    {
        public long Unit { get; set; }

        public string PublicId { get; set; }
    }
}
