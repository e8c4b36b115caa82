using System.Collections.Generic;
using EMC.Api.Base.Models;

namespace EMCAdapter.Base.Models.Api.Request.Shared
{
    /// <summary>
    /// A stored protocol: the record as written and the elements formalized from it.
    /// </summary>
    public class ProtocolExtended
    {
        public string ProtocolId { get; set; }

        public uint PatientId { get; set; }

        public Record Record { get; set; }

        public List<EMCElement> Elements { get; set; }
    }
}
