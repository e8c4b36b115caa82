/*
 * A category of visual data, as a numeric id and public id.
 */
namespace EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Visual.Shared
{
    public class CategoriAdapter
    {
        public uint Id { get; set; }

        public string PublicId { get; set; }
    }
}
