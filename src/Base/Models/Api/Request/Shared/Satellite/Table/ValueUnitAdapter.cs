/*
 * A unit entry for ValueUnits, as a numeric unit and public id.
 */
namespace EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Table
{
    public class ValueUnitAdapter
    {
        public long Unit { get; set; }

        public string PublicId { get; set; }
    }
}
