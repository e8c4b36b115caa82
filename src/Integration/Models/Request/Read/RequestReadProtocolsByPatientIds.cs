using System;
using System.Collections.Generic;

namespace EMCAdapter.Api.Integration.Models.Request.Read
{
    /// <summary>
    /// An unset date leaves that end of the range open.
    /// </summary>
    public class RequestReadProtocolsByPatientIds
    {
        public string Key { get; set; }

        public List<string> PatientIds { get; set; }

        public DateTime? DateFrom { get; set; }

        public DateTime? DateTo { get; set; }
    }
}
