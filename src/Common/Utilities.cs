using System;
using EMCAdapter.Base.Enums;
using EMCAdapter.Base.Models.Api.Request;
using EMCAdapter.Core.Common;
using EMCAdapter.Core.Methods;
using Microsoft.AspNetCore.Http;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Common
{
    /// <summary>
    /// Helpers shared by the record controllers' file endpoints.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Builds a record from an uploaded file: its text, the patient fields, the status and the
        /// upload time. A missing or empty file is a bad request.
        /// </summary>
        public static bool TryGetRecordByFileData(EFDTSLUtility efdtslUtility, RequestManager requestManager, IFormFile formFile, RecordStatus recordStatus, string patientId, string patientName, out Record record, out Alert alert)
        {
            record = null;
            if (formFile == null || formFile.Length == 0)
            {
                alert = Alert.GetBadRequest("Файл не передан или пуст!");
                return false;
            }

            if (!efdtslUtility.TryGetText(formFile, out string text, out alert))
                return false;

            record = new Record
            {
                PatientId = patientId,
                PatientName = patientName,
                Status = recordStatus,
                Date = DateTime.Now,
                Text = text
            };
            return true;
        }

        /// <summary>
        /// The status named by the text, in any case; unknown text is Absent.
        /// </summary>
        public static RecordStatus GetRecordStatus(string recordStatus)
            => Enum.TryParse(recordStatus, true, out RecordStatus status) && Enum.IsDefined(status) ? status : RecordStatus.Absent;
    }
}
