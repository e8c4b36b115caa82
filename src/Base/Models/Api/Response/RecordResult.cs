namespace EMCAdapter.Base.Models.Api.Response
{
    /// <summary>
    /// Where a written record was stored.
    /// </summary>
    public class RecordResult
    {
        public uint PatientId { get; set; }

        public string ProtocolId { get; set; }
    }
}
