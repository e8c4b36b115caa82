/*
 * Turns incoming EMC data into formalized records for derived controllers. Every entry point first
 * rejects missing input, then checks the caller's key through CheckKeysApi, and reports each
 * failure as an Alert inside the response rather than as an exception. The two file entry points
 * take either a byte array or a multipart form, wrap it as an IFormFile and pass it to a private
 * overload. That overload builds a Record with Utilities.TryGetRecordByFileData and feeds it to
 * FormalizeEMCRecords with the same key. So file requests pass two key checks: the file-specific
 * one, then the record one. FormalizeRecord is a separate path that formalizes a single record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EMC.Api.Base.Models;
using EMCAdapter.Api.Authorization;
using EMCAdapter.Api.Common;
using EMCAdapter.Api.Integration.Models.Request.Utility;
using EMCAdapter.Api.Integration.Models.Request.Write;
using EMCAdapter.Api.Integration.Models.Response.Utility;
using EMCAdapter.Base.Interfaces;
using EMCAdapter.Base.Models.Api.Request;
using EMCAdapter.Core.Common;
using EMCAdapter.Core.Methods;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Methods
{
    public class UtilityBaseController : ControllerBase
    {
        private readonly ITransferrer _transferrer;
        /// <summary>
        /// Handed with the request manager to Utilities.TryGetRecordByFileData when a record is
        /// built from a file.
        /// </summary>
        private readonly EFDTSLUtility _EFDTSLUtility;
        private readonly RequestManager _requestManager;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds a separate key check for each entry point.
        /// </summary>
        private readonly CheckKeysApi _checkKeysApi;

        public UtilityBaseController(ILogger logger, ITransferrer transferrer, EFDTSLUtility EFDTSLUtility, RequestManager requestManager, CheckKeysApi checkKeysApi)
        {
            _logger = logger;
            _transferrer = transferrer;
            _EFDTSLUtility = EFDTSLUtility;
            _requestManager = requestManager;
            _checkKeysApi = checkKeysApi;

        }

        /// <summary>
        /// Checks the key, then asks the transferrer to formalize the record into a list of EMC
        /// elements.
        /// </summary>
        protected ResponseEMCRecords FormalizeEMCRecords(RequestWriterRecord request)
        {
            // A null request is rejected before the key check.
            if (request == null)
            {
                return new ResponseEMCRecords
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }

            if (!_checkKeysApi.CheckFormalizeEMCRecords(request.Key, null, out Alert alert))
            {
                return new ResponseEMCRecords
                {
                    Alert = alert
                };
            }

            // The transferrer also returns a dictionary keyed by int, but only the list is placed
            // in the response.
            if (!_transferrer.TryFormalizeEMCRecords(request.Record, out List<EMCElement> eMCRecords, out Dictionary<int, EMCElement> idRecord, out alert))
            {
                return new ResponseEMCRecords
                {
                    Alert = alert
                };
            }

            // The alert from a successful call is passed through as the transferrer set it.
            return new ResponseEMCRecords
            {
                Alert = alert,
                EMCRecords = eMCRecords.ToArray()
            };
        }

        /// <summary>
        /// File path shared by both public variants; the record built from the file is sent to
        /// FormalizeEMCRecords with the caller's key.
        /// </summary>
        private ResponseEMCRecords FormalizeEMCRecordsByFile(string key, IFormFile formFile, string patientId, string patientName, Base.Enums.RecordStatus recordStatus = Base.Enums.RecordStatus.Absent)
        {
            // On failure the response carries only the alert, and FormalizeEMCRecords is not
            // reached.
            if (!Utilities.TryGetRecordByFileData(_EFDTSLUtility, _requestManager, formFile, recordStatus, patientId, patientName, out Record record, out Alert alert))
            {
                return new ResponseEMCRecords
                {
                    Alert = alert
                };
            }

            // The inner request carries the caller's key, so the key check in FormalizeEMCRecords
            // judges the same key.
            return FormalizeEMCRecords(new RequestWriterRecord
            {
                Key = key,
                Record = record,
            });
        }

        /// <summary>
        /// Byte-array variant of the file path, for clients sending the file inside a JSON body.
        /// </summary>
        protected ResponseEMCRecords FormalizeEMCRecordsByFile(RequestWriteFile request)
        {
            if (request == null)
            {
                return new ResponseEMCRecords
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }

            // Uses the file-specific key check. The key is checked again by FormalizeEMCRecords
            // after the record is built.
            if (!_checkKeysApi.CheckFormalizeEMCRecordsByFile(request.Key, null, out Alert alert))
            {
                return new ResponseEMCRecords
                {
                    Alert = alert
                };
            }

            try
            {
                // A null Bytes makes this throw. The catch below turns that into a bad request.
                var memoryStream = new MemoryStream(request.Bytes);

                // The whole array becomes the file body. FileName fills both the form field name
                // and the file name.
                var formFile = new FormFile(memoryStream, 0, request.Bytes.Length, request.FileName, request.FileName);

                return FormalizeEMCRecordsByFile(request.Key, formFile, request.PatientId, request.PatientName, request.RecordStatus);
            }
            catch (Exception exception)
            {
                // The exception is logged as a warning, and the client gets only a generic bad
                // request.
                _logger.LogWarning(exception, null);

                return new ResponseEMCRecords
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }
        }

        /// <summary>
        /// Multipart variant. All inputs are read from HttpContext.Request.Form, since the method
        /// takes no parameters.
        /// </summary>
        protected ResponseEMCRecords FormalizeEMCRecordsByFileAsFormData()
        {
            // Without a content type the form is not read at all, and the request is refused up
            // front.
            if (string.IsNullOrWhiteSpace(HttpContext.Request.ContentType))
            {
                return new ResponseEMCRecords
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }

            try
            {
                string key = null;
                // A missing "key" field is answered as forbidden, not as a bad request. When the
                // field repeats, only the first value is used.
                if (HttpContext.Request.Form.TryGetValue("key", out Microsoft.Extensions.Primitives.StringValues value))
                {
                    key = value.ToArray()[0];
                }
                else
                {
                    return new ResponseEMCRecords
                    {
                        Alert = Alert.GetForbidden("Запрещено.")
                    };
                }

                if (!_checkKeysApi.CheckFormalizeEMCRecordsByFormData(key, null, out Alert alert))
                {
                    return new ResponseEMCRecords
                    {
                        Alert = alert
                    };
                }

                // Only a file uploaded under the name "file_0" is taken. With no files, or none of
                // that name, formFile is null and is still passed on.
                IFormFile formFile = HttpContext.Request.Form.Files.Count > 0 ? HttpContext.Request.Form.Files.GetFile("file_0") : null;

                string patientId = null;
                string patientName = null;
                string recordStatusString = null;
                Base.Enums.RecordStatus recordStatus = Base.Enums.RecordStatus.Absent;

                // patientName is read only when patientId is absent. A form with both fields
                // yields patientId set and patientName null.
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

                // An empty or whitespace status keeps the Absent default; otherwise
                // Utilities.GetRecordStatus maps the text.
                if (!string.IsNullOrWhiteSpace(recordStatusString))
                {
                    recordStatus = EMCAdapter.Api.Common.Utilities.GetRecordStatus(recordStatusString);
                }

                // Any exception from reading the form or building the record lands in the catch
                // below as a bad request.
                return FormalizeEMCRecordsByFile(key, formFile, patientId, patientName, recordStatus);
            }
            catch (Exception exception)
            {
                _logger.LogWarning(exception, null);

                return new ResponseEMCRecords
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }
        }

        /// <summary>
        /// Formalizes one record rather than producing an element list, with its own key check.
        /// </summary>
        protected ResponseFormalizeRecord FormalizeRecord(RequestFormalizeRecord request)
        {
            // A request without a record is rejected before the key is checked.
            if (request == null || request.Record == null)
            {
                return new ResponseFormalizeRecord
                {
                    Alert = Alert.GetBadRequest("Сервер обнаружил в запросе клиента синтаксическую ошибку.", "Bad Request")
                };
            }
            
            if (!_checkKeysApi.CheckFormalizeRecords(request.Key, null, out Alert alert))
            {
                return new ResponseFormalizeRecord
                {
                    Alert = alert
                };
            }

            // Failure returns only the alert. Success returns the formalized record together with
            // whatever alert the transferrer set.
            if (!_transferrer.TryFormalizeRecord(request.Record, out Record record, out alert))
            {
                return new ResponseFormalizeRecord
                {
                    Alert = alert
                };
            }

            return new ResponseFormalizeRecord
            {
                Alert = alert,
                Record = record
            };
        }
    }
}
