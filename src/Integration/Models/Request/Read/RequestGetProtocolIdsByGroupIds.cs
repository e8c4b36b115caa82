using System;
using System.Collections.Generic;

namespace EMCAdapter.Api.Integration.Models.Request.Read
{
    /// <summary>
    /// Group ids asked for each patient id; an unset date leaves that end of the range open.
    /// </summary>
    public class RequestGetProtocolIdsByGroupIds
    {
        public string Key { get; set; }

        public Dictionary<string, HashSet<string>> PatientGroupIds { get; set; }

        public DateTime? DateFrom { get; set; }

        public DateTime? DateTo { get; set; }
    }
}
