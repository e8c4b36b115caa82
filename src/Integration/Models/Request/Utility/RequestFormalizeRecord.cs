/*
 * Holds one record with a key, the same two members as RequestWriterRecord.
 */
using EMCAdapter.Base.Models.Api.Request;

namespace EMCAdapter.Api.Integration.Models.Request.Utility
{
    public class RequestFormalizeRecord
    {
        public string Key { get; set; }

        public Record Record { get; set; }
    }
}
