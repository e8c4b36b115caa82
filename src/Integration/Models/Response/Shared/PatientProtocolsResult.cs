/*
 * Holds one patient's protocol map, fixed at construction.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Models.Api.Request.Shared;

namespace EMCAdapter.Api.Integration.Models.Response.Shared
{
    /// <summary>
    /// One patient's protocols, keyed by protocol id.
    /// </summary>
    public class PatientProtocolsResult
    {
        public PatientProtocolsResult(Dictionary<string, ProtocolExtended> protocols)
        {
            // Keeps the caller's dictionary itself rather than a copy, and accepts null.
            Protocols = protocols;
        }

        public Dictionary<string, ProtocolExtended> Protocols { get; }
    }
}
