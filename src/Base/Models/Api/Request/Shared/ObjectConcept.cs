/*
 * A reference to an entity by numeric id and public id.
 */
namespace EMCAdapter.Base.Models.Api.Request.Shared
{
    public class ObjectConcept
    {
        public uint Id { get; set; }

        public string PublicId { get; set; }
    }
}
