/*
 * Result body mapping each string key, one per patient, to that patient's PatientProtocolsResult.
 */
using System.Collections.Generic;
using EMCAdapter.Api.Integration.Models.Response.Shared;

namespace EMCAdapter.Api.Integration.Models.Response.Read
{
    public class ReadProtocolsByPatientIdsResult
    {
        public Dictionary<string, PatientProtocolsResult> PatientProtocols { get; set; }
    }
}
