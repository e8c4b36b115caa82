using EMCAdapter.Base.Enums;

namespace EMCAdapter.Api.Integration.Models.Request.Write
{
    /// <summary>
    /// A record file sent as bytes, with the patient it belongs to.
    /// </summary>
    public class RequestWriteFile
    {
        public string Key { get; set; }

        public byte[] Bytes { get; set; }

        public string FileName { get; set; }

        public string PatientId { get; set; }

        public string PatientName { get; set; }

        public RecordStatus RecordStatus { get; set; }
    }
}
