/*
 * Writes EMC records for derived controllers. It follows the same entry-point pattern as the
 * utility controller: null checks, then a per-entry-point key check through CheckKeysApi, with
 * errors returned as Alerts. A record can arrive directly, as a byte array, or as a multipart
 * form. Both file forms become an IFormFile, which a private WriteFile overload turns into a
 * Record and passes to WriteRecord with the caller's key. So file writes pass the file key check
 * and then the record key check.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using EMC.Api.Base.Models;
using EMCAdapter.Api.Common;
using EMCAdapter.Api.Integration.Models.Response.Utility;
using EMCAdapter.Base.Interfaces;
using Microsoft.AspNetCore.Mvc;
using UMKBCoreAPI.Models.Api.Responses;
using EMCAdapter.Api.Authorization;
using EMCAdapter.Api.Integration.Models.Request.Write;
using EMCAdapter.Api.Integration.Models.Response.Write;
using EMCAdapter.Base.Models.Api.Request;
using EMCAdapter.Base.Models.Api.Response;
using EMCAdapter.Core.Common;
using EMCAdapter.Core.Methods;

namespace EMCAdapter.Api.Methods
{
    public class WriteBaseController : ControllerBase
    {
        private readonly ITransferrer _transferrer;
        /// <summary>
        /// Used with the request manager to build a Record from an uploaded file.
        /// </summary>
        private readonly EFDTSLUtility _EFDTSLUtility;
        private readonly RequestManager _requestManager;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds a separate key check for each write entry point.
        /// </summary>
        private readonly CheckKeysApi _checkKeysApi;

        public WriteBaseController(ILogger logger, ITransferrer transferrer, EFDTSLUtility EFDTSLUtility, RequestManager requestManager, CheckKeysApi checkKeysApi)
        {
            _logger = logger;
            _transferrer = transferrer;
            _EFDTSLUtility = EFDTSLUtility;
            _requestManager = requestManager;
            _checkKeysApi = checkKeysApi;

        }

        /// <summary>
        /// Checks the key, then writes the record through the transferrer.
        /// </summary>
        protected ResponseWriteRecord WriteRecord(RequestWriterRecord request)
        {
            // A null request is refused before the key is checked.
            if (request == null)
            {
                return new ResponseWriteRecord
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }

            if (!_checkKeysApi.CheckWriteRecord(request.Key, null, out Alert alert))
            {
                return new ResponseWriteRecord
                {
                    Alert = alert
                };
            }

            // The success flag is not inspected. Both outcomes return the alert and the result
            // together, so callers must read Alert to tell success from failure.
            _transferrer.TryWriteRecord(request.Record, out RecordResult result, out alert);

            return new ResponseWriteRecord
            {
                Alert = alert,
                Result = result
            };
        }

        /// <summary>
        /// Shared file path; the built record goes to WriteRecord with the caller's key.
        /// </summary>
        private ResponseWriteRecord WriteFile(string key, IFormFile formFile, string patientId, string patientName, Base.Enums.RecordStatus recordStatus = Base.Enums.RecordStatus.Absent)
        {
            // When the record cannot be built from the file, only the alert is returned and
            // nothing is written.
            if (!Utilities.TryGetRecordByFileData(_EFDTSLUtility, _requestManager, formFile, recordStatus, patientId, patientName, out Record record, out Alert alert))
            {
                return new ResponseWriteRecord
                {
                    Alert = alert
                };
            }

            // The caller's key is handed on, so the key check in WriteRecord judges the same key.
            return WriteRecord(new RequestWriterRecord
            {
                Key = key,
                Record = record,
            });
        }

        /// <summary>
        /// Byte-array variant of the file write, for clients sending the file inside a JSON body.
        /// </summary>
        protected ResponseWriteRecord WriteFile(RequestWriteFile request)
        {
            if (request == null)
            {
                return new ResponseWriteRecord
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }

            // The file-specific key check runs here, and WriteRecord checks the same key again as
            // a record write.
            if (!_checkKeysApi.CheckWriteFile(request.Key, null, out Alert alert))
            {
                return new ResponseWriteRecord
                {
                    Alert = alert
                };
            }

            try
            {
                // A null Bytes throws here and is turned into a bad request by the catch below.
                var memoryStream = new MemoryStream(request.Bytes);

                // The whole array is the file body, and FileName is used both as the form field
                // name and as the file name.
                var formFile = new FormFile(memoryStream, 0, request.Bytes.Length, request.FileName, request.FileName);

                return WriteFile(request.Key, formFile, request.PatientId, request.PatientName, request.RecordStatus);
            }
            catch (Exception exception)
            {
                // The exception goes to the log as a warning; the client gets only a generic bad
                // request.
                _logger.LogWarning(exception, null);

                return new ResponseWriteRecord
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }
        }

        /// <summary>
        /// Multipart variant; the key, file, patient fields and status all come from the request
        /// form.
        /// </summary>
        protected ResponseWriteRecord WriteFileAsFormData()
        {
            // With no content type the form is never read, and the request is refused at once.
            if (string.IsNullOrWhiteSpace(HttpContext.Request.ContentType))
            {
                return new ResponseWriteRecord
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }

            try
            {
                string key = null;
                // A missing "key" field is answered as forbidden. When the field repeats, only its
                // first value is used.
                if (HttpContext.Request.Form.TryGetValue("key", out Microsoft.Extensions.Primitives.StringValues value))
                {
                    key = value.ToArray()[0];
                }
                else
                {
                    return new ResponseWriteRecord
                    {
                        Alert = Alert.GetForbidden("Запрещено.")
                    };
                }

                if (!_checkKeysApi.CheckWriteFileAsFormaData(key, null, out Alert alert))
                {
                    return new ResponseWriteRecord
                    {
                        Alert = alert
                    };
                }

                // Only a file named "file_0" is taken. Otherwise formFile stays null and is still
                // passed to WriteFile.
                IFormFile formFile = HttpContext.Request.Form.Files.Count > 0 ? HttpContext.Request.Form.Files.GetFile("file_0") : null;

                string patientId = null;
                string patientName = null;
                string recordStatusString = null;
                Base.Enums.RecordStatus recordStatus = Base.Enums.RecordStatus.Absent;

                // patientId takes precedence. patientName is read only when no patientId field is
                // present.
                if (HttpContext.Request.Form.TryGetValue("patientId", out Microsoft.Extensions.Primitives.StringValues patientIdValue))
                {
                    patientId = patientIdValue.ToArray()[0];
                }
                else if (HttpContext.Request.Form.TryGetValue("patientName", out Microsoft.Extensions.Primitives.StringValues patientNameValue))
                {
                    patientName = patientNameValue.ToArray()[0];
                }
                
                if (HttpContext.Request.Form.TryGetValue("recordStatus", out Microsoft.Extensions.Primitives.StringValues recordStatusValue))
                {
                    recordStatusString = recordStatusValue.ToArray()[0];
                }

                // A blank status leaves the Absent default in place.
                if (!string.IsNullOrWhiteSpace(recordStatusString))
                {
                    recordStatus = EMCAdapter.Api.Common.Utilities.GetRecordStatus(recordStatusString);
                }

                // Exceptions from reading the form or writing the record end in the catch below as
                // a bad request.
                return WriteFile(key, formFile, patientId, patientName, recordStatus);
            }
            catch (Exception exception)
            {
                _logger.LogWarning(exception, null);

                return new ResponseWriteRecord
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }
        }
    }
}
