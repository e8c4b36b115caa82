/*
 * A concept value given by library, numeric id and public id.
 */
namespace EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Table
{
    public class ValueConceptAdapter
    {
        public int Lib { get; set; }

        public long Id { get; set; }

        public string PublicId { get; set; }
    }
}
