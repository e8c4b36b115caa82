/*
 * Turns record text into elements using the cached name map, and stores written records in memory
 * as numbered protocols with a resolved patient id. Writing formalizes outside the lock, then
 * resolves the patient and adds the protocol under it; every read takes the same lock and copies
 * matches into new collections before releasing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EMC.Api.Base.Models;
using EMCAdapter.Base.Interfaces;
using EMCAdapter.Base.Models.Api.Request;
using EMCAdapter.Base.Models.Api.Request.Shared;
using EMCAdapter.Base.Models.Api.Response;
using UMKBCoreAPI.Common;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Core.Methods
{
    /// <inheritdoc cref="ITransferrer"/>
    /// <remarks>Protocols and patients are held in memory.</remarks>
    public class Transferrer : ITransferrer
    {
        private readonly ICacheManager _cacheManager;
        private readonly object _lock = new object();
        /// <summary>
        /// Protocol id to protocol; ids are decimal strings of _lastProtocolId, so the first write
        /// gets "1".
        /// </summary>
        private readonly Dictionary<string, ProtocolExtended> _protocols = new Dictionary<string, ProtocolExtended>();
        private readonly Dictionary<string, uint> _patientsByName = new Dictionary<string, uint>();
        /// <summary>
        /// Every id ever resolved, numeric or by name, so a new name never takes an id already in
        /// this set.
        /// </summary>
        private readonly HashSet<uint> _patientIds = new HashSet<uint>();
        private uint _lastProtocolId;

        public Transferrer(ICacheManager cacheManager)
        {
            _cacheManager = cacheManager;
        }

        /// <summary>
        /// Each line "Name: value" whose name is a known element starts that element, or continues
        /// it when the name comes again; other lines are added to the current element, and lines
        /// before the first element are skipped.
        /// </summary>
        public bool TryFormalizeEMCRecords(Record record, out List<EMCElement> eMCRecords, out Dictionary<int, EMCElement> idRecord, out Alert alert)
        {
            // Both outputs are empty, not null, when the method fails.
            eMCRecords = new List<EMCElement>();
            idRecord = new Dictionary<int, EMCElement>();
            if (record == null || string.IsNullOrWhiteSpace(record.Text))
            {
                alert = Alert.GetBadRequest("Запись пуста!");
                return false;
            }

            // Read once so a reload during the loop cannot mix two maps.
            var container = _cacheManager.Container;
            EMCElement current = null;
            // Example with Complaints as 5 and Diagnosis as 9: lines Visit, Complaints: cough,
            // weakness, Diagnosis: flu, complaints: fever skip Visit, give element 5 cough,
            // weakness and fever on three lines, and element 9 flu; lower-case complaints matches
            // because the cache map ignores case.
            foreach (var textLine in record.Text.Split('\n'))
            {
                var line = textLine.Trim();
                var colon = line.IndexOf(':');
                // Only text before the first colon is tried, so Time: 10:30 splits after Time; a
                // line starting with a colon is never a header, and an unknown name before a colon
                // stays ordinary text.
                if (colon > 0 && container.TryGetValue(line.Substring(0, colon).Trim(), out int id))
                {
                    if (!idRecord.TryGetValue(id, out current))
                    {
                        // The name is kept as first written; later headers differing in case reuse
                        // this element.
                        current = new EMCElement { Id = id, Name = line.Substring(0, colon).Trim(), Value = string.Empty };
                        idRecord.Add(id, current);
                        eMCRecords.Add(current);
                    }

                    line = line.Substring(colon + 1).Trim();
                }

                // A header with nothing after its colon still creates the element, with an empty
                // value until later lines fill it.
                if (current == null || line.Length == 0)
                    continue;

                current.Value = current.Value.Length == 0 ? line : current.Value + "\n" + line;
            }

            if (eMCRecords.Count == 0)
            {
                alert = Alert.GetBadRequest("В записи нет известных элементов!");
                return false;
            }

            alert = Alert.GetOk();
            return true;
        }

        /// <summary>
        /// A copy of the record whose text is one "Name: Value" line per element.
        /// </summary>
        public bool TryFormalizeRecord(Record record, out Record result, out Alert alert)
        {
            result = null;
            if (!TryFormalizeEMCRecords(record, out var elements, out _, out alert))
                return false;

            // Values keep their inner line breaks, so the example above gives Complaints: cough,
            // weakness, fever on three lines and then Diagnosis: flu; PatientId is kept as given.
            result = Copy(record, record.PatientId, string.Join("\n", elements.Select(element => $"{element.Name}: {element.Value}")));
            return true;
        }

        public bool TryWriteRecord(Record record, out RecordResult result, out Alert alert)
        {
            result = null;
            // Formalizing only reads the cache, so it runs before the lock; a failure stores
            // nothing.
            if (!TryFormalizeEMCRecords(record, out var elements, out _, out alert))
                return false;

            lock (_lock)
            {
                // Resolved under the lock because it changes the name map and id set; a failure
                // here leaves the protocol counter untouched.
                if (!TryGetPatientId(record, out uint patientId, out alert))
                    return false;

                var protocolId = (++_lastProtocolId).ToString();
                // The stored copy keeps the original text, not the formalized one, and replaces
                // PatientId with the resolved number, so a name-only record reads back with its
                // id.
                _protocols.Add(protocolId, new ProtocolExtended
                {
                    ProtocolId = protocolId,
                    PatientId = patientId,
                    Record = Copy(record, patientId.ToString(), record.Text),
                    Elements = elements
                });
                result = new RecordResult { PatientId = patientId, ProtocolId = protocolId };
            }

            alert = Alert.GetOk("Запись сохранена!");
            return true;
        }

        public bool TryReadRecord(uint patientId, DateTime date, ref List<Record> records, ref Alert alert)
        {
            // Matches the calendar day of the record date; the list holds the stored Record
            // objects themselves, so changing them changes the store.
            lock (_lock)
                records = _protocols.Values.Where(protocol => protocol.PatientId == patientId && protocol.Record.Date.Date == date.Date)
                    .Select(protocol => protocol.Record).ToList();
            return true;
        }

        /// <summary>
        /// Unknown protocol ids are left out of the result.
        /// </summary>
        public bool TryReadProtocols(List<string> protocolIds, ref Dictionary<string, ProtocolExtended> protocols, ref Alert alert)
        {
            var result = new Dictionary<string, ProtocolExtended>();
            // Null ids are skipped and a repeated id appears once.
            lock (_lock)
                foreach (var protocolId in protocolIds)
                    if (protocolId != null && _protocols.TryGetValue(protocolId, out var protocol))
                        result.TryAdd(protocolId, protocol);
            protocols = result;
            return true;
        }

        public bool TryReadProtocolsByPatientIds(HashSet<uint> patientIds, DateTime? dateFrom, DateTime? dateTo, ref Dictionary<uint, Dictionary<string, ProtocolExtended>> patientProtocols, ref Alert alert)
        {
            // Every requested patient gets a key, with an empty map when nothing matches; the lazy
            // GetProtocols query must run inside the lock, as ToDictionary does here.
            lock (_lock)
                patientProtocols = patientIds.ToDictionary(patientId => patientId,
                    patientId => GetProtocols(patientId, dateFrom, dateTo).ToDictionary(protocol => protocol.ProtocolId));
            return true;
        }

        public bool TryGetPatientIdsProtocolIdsByGroupIds(Dictionary<uint, HashSet<string>> patientGroupIds, DateTime? dateFrom, DateTime? dateTo, ref Dictionary<uint, Dictionary<string, HashSet<string>>> patientProtocols, ref Alert alert)
        {
            // Each group id maps to the ids of that patient's protocols in range whose GroupId
            // equals it exactly; the protocols are scanned again for each group.
            lock (_lock)
                patientProtocols = patientGroupIds.ToDictionary(patient => patient.Key,
                    patient => patient.Value.ToDictionary(groupId => groupId,
                        groupId => GetProtocols(patient.Key, dateFrom, dateTo).Where(protocol => protocol.Record.GroupId == groupId)
                            .Select(protocol => protocol.ProtocolId).ToHashSet()));
            return true;
        }

        /// <summary>
        /// The patient's protocols dated within the bounds; an unset bound is open.
        /// </summary>
        private IEnumerable<ProtocolExtended> GetProtocols(uint patientId, DateTime? dateFrom, DateTime? dateTo)
            => _protocols.Values.Where(protocol => protocol.PatientId == patientId
                && (dateFrom == null || protocol.Record.Date >= dateFrom)
                && (dateTo == null || protocol.Record.Date <= dateTo));

        /// <summary>
        /// PatientId as a 32-bit id, a wider one reduced by Converters.GetID; without it, the patient
        /// written before under PatientName, or the next free id for a new name.
        /// </summary>
        private bool TryGetPatientId(Record record, out uint patientId, out Alert alert)
        {
            alert = null;
            // A PatientId wins over PatientName when both are given, and no name mapping is
            // recorded then.
            if (!string.IsNullOrWhiteSpace(record.PatientId))
            {
                // uint.TryParse accepts surrounding spaces, so " 42 " gives 42; a value past
                // uint's range, such as 5000000000, falls through to the ulong parse.
                if (!uint.TryParse(record.PatientId, out patientId))
                {
                    if (!ulong.TryParse(record.PatientId, out ulong longId))
                    {
                        alert = Alert.GetBadRequest($"Не корректный идентификатор пациента [{record.PatientId}]!");
                        return false;
                    }

                    patientId = Converters.GetID(longId);
                }
            }
            else if (!string.IsNullOrWhiteSpace(record.PatientName))
            {
                var patientName = record.PatientName.Trim();
                if (!_patientsByName.TryGetValue(patientName, out patientId))
                {
                    // The lowest free id from 1: with 1 and 2 already written, a new name gets 3.
                    patientId = 1;
                    while (_patientIds.Contains(patientId))
                        patientId++;
                    _patientsByName.Add(patientName, patientId);
                }
            }
            else
            {
                alert = Alert.GetBadRequest("Не указан пациент!");
                patientId = 0;
                return false;
            }

            // Recorded for every resolved id so that later new names skip it.
            _patientIds.Add(patientId);
            return true;
        }

        private static Record Copy(Record record, string patientId, string text)
            => new Record
            {
                PatientId = patientId,
                PatientName = record.PatientName,
                GroupId = record.GroupId,
                Date = record.Date,
                Status = record.Status,
                Text = text
            };
    }
}
