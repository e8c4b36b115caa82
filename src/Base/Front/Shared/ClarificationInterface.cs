/*
 * A clarification with library and public ids and satellite values; Clarifications holds this same
 * type, so clarifications nest as a tree.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Models.Api.Request.Shared.Satellite;

namespace EMCAdapter.Base.Front.Shared
{
    public class ClarificationInterface
    {
        public ulong LibId { get; set; }

        public string PublicId { get; set; }

        public List<ClarificationInterface> Clarifications { get; set; }

        public ContainerAdapter SatelliteData { get; set; }
    }
}
