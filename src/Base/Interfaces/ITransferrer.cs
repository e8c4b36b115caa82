/*
 * Contract between the record controllers and storage: formalizing turns a record's text into
 * elements, writing formalizes and then stores the record as a protocol, and the read methods
 * return stored records or protocols by patient and day, protocol id, patient id or group id. Each
 * method reports success as its result and detail in an alert, while the read methods hand results
 * back through ref parameters.
 */
using System;
using System.Collections.Generic;
using EMC.Api.Base.Models;
using EMCAdapter.Base.Models.Api.Request;
using EMCAdapter.Base.Models.Api.Request.Shared;
using EMCAdapter.Base.Models.Api.Response;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Base.Interfaces
{
    /// <summary>
    /// Formalizes records into elements, stores them as protocols and reads them back.
    /// </summary>
    public interface ITransferrer
    {
        /// <summary>
        /// eMCRecords lists the elements in the order they first appear, and idRecord maps the same
        /// element objects by id.
        /// </summary>
        bool TryFormalizeEMCRecords(Record record, out List<EMCElement> eMCRecords, out Dictionary<int, EMCElement> idRecord, out Alert alert);

        bool TryFormalizeRecord(Record record, out Record result, out Alert alert);

        bool TryWriteRecord(Record record, out RecordResult result, out Alert alert);

        bool TryReadRecord(uint patientId, DateTime date, ref List<Record> records, ref Alert alert);

        bool TryReadProtocols(List<string> protocolIds, ref Dictionary<string, ProtocolExtended> protocols, ref Alert alert);

        bool TryReadProtocolsByPatientIds(HashSet<uint> patientIds, DateTime? dateFrom, DateTime? dateTo, ref Dictionary<uint, Dictionary<string, ProtocolExtended>> patientProtocols, ref Alert alert);

        bool TryGetPatientIdsProtocolIdsByGroupIds(Dictionary<uint, HashSet<string>> patientGroupIds, DateTime? dateFrom, DateTime? dateTo, ref Dictionary<uint, Dictionary<string, HashSet<string>>> patientProtocols, ref Alert alert);
    }
}
