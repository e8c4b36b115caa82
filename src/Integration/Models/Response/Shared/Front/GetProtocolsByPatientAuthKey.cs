/*
 * Same shape as GetPatientsProtocolsByAuthorAuthKey: patient keys mapped to PatientProtocols
 * values.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Front;

namespace EMCAdapter.Api.Integration.Models.Response.Shared.Front
{
    public class GetProtocolsByPatientAuthKey
    {
        public Dictionary<string, PatientProtocols> PatientProtocols { get; set; }
    }
}
