/*
 * Serves the read endpoints. Each protected method first rejects a null request, then checks the
 * request's Key through CheckKeysApi, then validates fields, hands the input to the ITransferrer
 * and wraps its output in a response type. Expected failures come back as a response carrying only
 * an Alert, with Result unset, rather than as exceptions. The Alert set by the key check is passed
 * by ref into the transferrer call, so on success the caller sees whatever alert the transferrer
 * left there. Patient id strings are parsed to internal uint ids, and the results are mapped back
 * to the exact strings the caller sent.
 */
using EMCAdapter.Api.Authorization;
using EMCAdapter.Api.Integration.Models.Request.Read;
using EMCAdapter.Api.Integration.Models.Response.Read;
using EMCAdapter.Api.Integration.Models.Response.Shared;
using EMCAdapter.Base.Interfaces;
using EMCAdapter.Base.Models.Api.Request;
using EMCAdapter.Base.Models.Api.Request.Shared;
using EMCAdapter.Base.Models.Api.Response;
using EMCAdapter.Core.Methods;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using UMKBCoreAPI.Common;
using UMKBCoreAPI.Models.Api.Responses;
using static UMKBCoreAPI.Models.Api.Responses.Alert;

namespace EMCAdapter.Api.Methods
{
    /// <summary>
    /// Its methods are protected, so they are reached only through derived controllers; they keep
    /// no per-request state beyond the injected services.
    /// </summary>
    public class ReadBaseController : ControllerBase
    {
        private readonly ITransferrer _transferrer;
        private readonly RequestManager _requestManager;
        private readonly ILogger _logger;

        /// <summary>
        /// Checks the Key of every request; each read method calls its own Check method on it and
        /// passes null as the second argument.
        /// </summary>
        private readonly CheckKeysApi _checkKeysApi;

        public ReadBaseController(ILogger logger, ITransferrer transferrer, RequestManager requestManager, CheckKeysApi checkKeysApi)
        {
            _logger = logger;
            _transferrer = transferrer;
            _requestManager = requestManager;
            _checkKeysApi = checkKeysApi;
        }

        protected ResponseReadRecordsByDate ReadRecordByDate(RequestReadRecordByDate request)
        {
            if (request == null)
            {
                return new ResponseReadRecordsByDate
                {
                    Alert = GetBadRequest()
                };
            }

            // The key is checked before any field validation, so a request with both a bad key and
            // a bad body gets the key alert, not a generic bad request.
            if (!_checkKeysApi.CheckReadRecordByDate(request.Key, null, out Alert alert))
            {
                return new ResponseReadRecordsByDate
                {
                    Alert = alert
                };
            }

            // Zero and negative patient ids are rejected without calling the transferrer.
            if (request.PatientId <= 0)
            {
                return new ResponseReadRecordsByDate
                {
                    Alert = GetBadRequest()
                };
            }

            // Starts as null and is filled by the transferrer; alert, already set by the key
            // check, goes by ref so the transferrer can replace it.
            List<Record> records = default;

            if (!_transferrer.TryReadRecord(request.PatientId, request.Date, ref records, ref alert))
            {
                return new ResponseReadRecordsByDate
                {
                    Alert = alert
                };
            }

            // On success the Alert returned is whatever the key check or the transferrer last left
            // in alert.
            return new ResponseReadRecordsByDate
            {
                Alert = alert,

                Result = new ReadRecordsByDate
                {
                    Records = records
                }
            };
        }

        protected ResponseReadProtocolsByProtocolIds ReadProtocolsByProtocolIds(RequestReadProtocolsByProtocolIds request)
        {
            if (request == null)
            {
                return new ResponseReadProtocolsByProtocolIds
                {
                    Alert = GetBadRequest()
                };
            }

            // Same order as ReadRecordByDate: null check, then key check, then field checks.
            if (!_checkKeysApi.CheckReadProtocolsByProtocolIds(request.Key, null, out Alert alert))
            {
                return new ResponseReadProtocolsByProtocolIds
                {
                    Alert = alert
                };
            }

            // A null or empty id list is a bad request; protocol ids are passed on as given, with
            // no parsing or duplicate check here.
            if (request.ProtocolIds == null || request.ProtocolIds.Count == 0)
            {
                return new ResponseReadProtocolsByProtocolIds
                {
                    Alert = GetBadRequest()
                };
            }

            Dictionary<string, ProtocolExtended> protocols = default;

            if (!_transferrer.TryReadProtocols(request.ProtocolIds, ref protocols, ref alert))
            {
                return new ResponseReadProtocolsByProtocolIds
                {
                    Alert = alert
                };
            }

            return new ResponseReadProtocolsByProtocolIds
            {
                Alert = alert,

                Result = new ReadProtocolsByProtocolIdsResult
                {
                    Protocols = protocols
                }
            };
        }

        protected ResponseReadProtocolsByPatientIds ReadProtocolsByPatientIds(RequestReadProtocolsByPatientIds request)
        {
            if (request == null)
            {
                return new ResponseReadProtocolsByPatientIds
                {
                    Alert = GetBadRequest()
                };
            }

            if (!_checkKeysApi.CheckReadProtocolsByPatientIds(request.Key, null, out Alert alert))
            {
                return new ResponseReadProtocolsByPatientIds
                {
                    Alert = alert
                };
            }

            if (request.PatientIds == null || request.PatientIds.Count == 0)
            {
                return new ResponseReadProtocolsByPatientIds
                {
                    Alert = GetBadRequest()
                };
            }

            HashSet<uint> patientIds = new HashSet<uint>();
            // Maps each internal id back to the string the caller sent, so response keys match the
            // request; for example "007" parses to 7, and the result for 7 is keyed "007".
            Dictionary<uint, string> dictPatients = new Dictionary<uint, string>();

            foreach (String patientId in request.PatientIds)
            {
                // An id that fits in a uint is used directly. A larger number such as "5000000000"
                // (above 4294967295) fails this parse, succeeds as a ulong and is turned into a
                // uint id by Converters.GetID. Text such as "-1" or "abc" fails both parses and
                // rejects the whole request with a message naming that id.
                if (!UInt32.TryParse(patientId, out uint id))
                {
                    if (!UInt64.TryParse(patientId, out ulong idL))
                    {
                        return new ResponseReadProtocolsByPatientIds
                        {
                            Alert = GetBadRequest($"Не корректный идентификатор пациента [{patientId}]!")
                        };
                    }

                    id = Converters.GetID(idL);
                }

                patientIds.Add(id);
                // A repeated id, including two different strings that parse or convert to the
                // same value, such as "7" and "007", rejects the whole request.
                if (!dictPatients.TryAdd(id, patientId))
                {
                    return new ResponseReadProtocolsByPatientIds
                    {
                        Alert = GetBadRequest($"Повторяющийся идентификатор пациента [{patientId}]!")
                    };
                }
            }

            Dictionary<uint, Dictionary<string, ProtocolExtended>> dictPatientProtocols = default;

            // All ids go to the transferrer in one call, together with the request's date range.
            if (!_transferrer.TryReadProtocolsByPatientIds(patientIds, request.DateFrom, request.DateTo, ref dictPatientProtocols, ref alert))
            {
                return new ResponseReadProtocolsByPatientIds
                {
                    Alert = alert
                };
            }

            Dictionary<string, PatientProtocolsResult> patientProtocols = new Dictionary<string, PatientProtocolsResult>();

            // Every key in the transferrer's result must be one of the ids sent, because the
            // dictPatients indexer throws KeyNotFoundException for any other key; patients the
            // transferrer leaves out are simply absent from the response.
            foreach (var item in dictPatientProtocols)
            {
                patientProtocols.Add(dictPatients[item.Key], new PatientProtocolsResult(item.Value));
            }

            return new ResponseReadProtocolsByPatientIds
            {
                Alert = alert,

                Result = new ReadProtocolsByPatientIdsResult
                {
                    PatientProtocols = patientProtocols
                }
            };
        }

        protected ResponseGetProtocolIdsByGroupIds GetProtocolIdsByGroupIds(RequestGetProtocolIdsByGroupIds request)
        {
            if (request == null)
            {
                return new ResponseGetProtocolIdsByGroupIds
                {
                    Alert = GetBadRequest()
                };
            }

            if (!_checkKeysApi.CheckReadProtocolIdsByGroupIds(request.Key, null, out Alert alert))
            {
                return new ResponseGetProtocolIdsByGroupIds
                {
                    Alert = alert
                };
            }

            // Each entry maps a patient id string to its set of group ids.
            if (request.PatientGroupIds == null || request.PatientGroupIds.Count == 0)
            {
                return new ResponseGetProtocolIdsByGroupIds
                {
                    Alert = GetBadRequest()
                };
            }

            Dictionary<uint, HashSet<string>> dictPatientGroupIds = new Dictionary<uint, HashSet<string>>();
            Dictionary<uint, string> dictPatients = new Dictionary<uint, string>();

            foreach (var item in request.PatientGroupIds)
            {
                // A single patient with a null or empty group set rejects the whole request, even
                // when every other entry is valid.
                if (item.Value == null || item.Value.Count == 0)
                {
                    return new ResponseGetProtocolIdsByGroupIds
                    {
                        Alert = GetBadRequest()
                    };
                }

                // Same two-step uint-then-ulong parse as in ReadProtocolsByPatientIds.
                if (!UInt32.TryParse(item.Key, out uint id))
                {
                    if (!UInt64.TryParse(item.Key, out ulong idL))
                    {
                        return new ResponseGetProtocolIdsByGroupIds
                        {
                            Alert = GetBadRequest($"Не корректный идентификатор пациента [{item.Key}]!")
                        };
                    }

                    id = Converters.GetID(idL);
                }

                // Two keys that resolve to the same internal id reject the whole request.
                if (!dictPatientGroupIds.TryAdd(id, item.Value))
                {
                    return new ResponseGetProtocolIdsByGroupIds
                    {
                        Alert = GetBadRequest($"Повторяющийся идентификатор пациента [{item.Key}]!")
                    };
                }

                // Runs only after the duplicate check has passed, so this Add never meets an
                // existing key.
                dictPatients.Add(id, item.Key);
            }

            Dictionary<uint, Dictionary<string, HashSet<string>>> dictPatientProtocols = default;

            if (!_transferrer.TryGetPatientIdsProtocolIdsByGroupIds(dictPatientGroupIds, request.DateFrom, request.DateTo, ref dictPatientProtocols, ref alert))
            {
                return new ResponseGetProtocolIdsByGroupIds
                {
                    Alert = alert
                };
            }

            Dictionary<string, Dictionary<string, HashSet<string>>> patientProtocols = new Dictionary<string, Dictionary<string, HashSet<string>>>();

            // Keys are turned back into the caller's strings; the inner map is passed through
            // unchanged, and the indexer throws for any id that was not sent.
            foreach (var item in dictPatientProtocols)
            {
                patientProtocols.Add(dictPatients[item.Key], item.Value);
            }

            return new ResponseGetProtocolIdsByGroupIds
            {
                Alert = alert,

                Result = new GetProtocolIdsByGroupIdsResult
                {
                    GroupProtocolIds = patientProtocols
                }
            };
        }
    }
}
