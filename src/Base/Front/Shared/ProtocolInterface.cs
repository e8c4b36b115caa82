/*
 * One front-end protocol: its ids, the patient, author, department and clinic as id pairs, its
 * events with their nested clarifications, and protocol-level satellite data holding visual
 * categories.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Models.Api.Request.Shared;
using EMCAdapter.Base.Models.Api.Request.Shared.Satellite;

namespace EMCAdapter.Base.Front.Shared
{
    public class ProtocolInterface
    {
        public uint LibId { get; set; }

        public string PublicId { get; set; }

        public ObjectConcept Patient { get; set; }

        public ObjectConcept Author { get; set; }

        public ObjectConcept Department { get; set; }

        public ObjectConcept Clinic { get; set; }

        public List<EventInterface> Events { get; set; }

        public ProtocolContainerAdapter SatelliteData { get; set; }
    }
}
