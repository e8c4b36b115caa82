/*
 * Result body carrying the records as a list, with no key per record.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Models.Api.Request;

namespace EMCAdapter.Api.Integration.Models.Response.Read
{
    public class ReadRecordsByDate
    {
        public List<Record> Records { get; set; }
    }
}
