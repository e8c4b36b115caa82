using EMCAdapter.Base.Models.Api.Request;

namespace EMCAdapter.Api.Integration.Models.Request.Write
{
    /// <summary>
    /// A record to write or formalize, with the caller's key.
    /// </summary>
    public class RequestWriterRecord
    {
        public string Key { get; set; }

        public Record Record { get; set; }
    }
}
