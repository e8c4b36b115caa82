/*
 * Asks for records of one patient on one date, by a numeric patient id.
 */
using System;

namespace EMCAdapter.Api.Integration.Models.Request.Read
{
    public class RequestReadRecordByDate
    {
        public string Key { get; set; }

        public uint PatientId { get; set; }

        public DateTime Date { get; set; }
    }
}
