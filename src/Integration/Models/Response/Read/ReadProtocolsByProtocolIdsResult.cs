/*
 * Result body mapping each protocol id string to its ProtocolExtended value.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Models.Api.Request.Shared;

namespace EMCAdapter.Api.Integration.Models.Response.Read
{
    public class ReadProtocolsByProtocolIdsResult
    {
        public Dictionary<string, ProtocolExtended> Protocols { get; set; }
    }
}
