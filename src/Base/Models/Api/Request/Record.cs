using System;
using EMCAdapter.Base.Enums;

namespace EMCAdapter.Base.Models.Api.Request
{
    /// <summary>
    /// One medical record as a clinic's system sends it: the patient, the group it belongs to, and
    /// the free text of the record.
    /// </summary>
    public class Record
    {
        public string PatientId { get; set; }

        public string PatientName { get; set; }

        public string GroupId { get; set; }

        public DateTime Date { get; set; }

        public RecordStatus Status { get; set; }

        public string Text { get; set; }
    }
}
