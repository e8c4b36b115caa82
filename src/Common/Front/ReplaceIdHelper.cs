/*
 * Converts identifier fields across a whole protocol object graph in both directions, mutating the
 * objects in place. The ChangeIdToPublicId overloads move numeric ids (LibId, Id, Unit, or a
 * Lib/Id pair) into the string PublicId and zero the numeric field. The ChangeIdToUMKBId overloads
 * parse PublicId back into the numeric field and set PublicId to null. Each public entry point
 * validates its argument and then descends protocol → events → clarifications → satellite data by
 * calling the private overload for each child type. Because nothing is copied, an exception part
 * way through leaves the graph partly converted.
 */
using System.Collections.Generic;

namespace EMCAdapter.Api.Common.Front
{
    /// <summary>
    /// Each overload is an extension method picked by the static type of its receiver. Adding a new
    /// node type means adding both a forward and a reverse overload and calling them from the
    /// parent, or that node's ids stay unconverted.
    /// </summary>
    public static class ReplaceIdHelper
    {
        //    LibId        PublicId         Lib.Id
        public static void ChangeIdToPublicId(this Api.Integration.Models.Response.Shared.Front.GetProtocolsByPatientAuthKey result)
        {
            // Entry point for a patient's protocols: the response and its dictionary must be
            // non-null, otherwise InputNullReferenceException is thrown before anything is
            // changed.
            if (result == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Api.Integration.Models.Response.Shared.Front.GetProtocolsByPatientAuthKey));
            if (result.PatientProtocols == null)
                throw new Api.Exceptions.InputNullReferenceException("PatientProtocols", typeof(Dictionary<string, Base.Front.PatientProtocols>));
            // Only the dictionary values are converted; the string keys are left as they are.
            // Changing properties of a value while enumerating is allowed because the dictionary
            // itself is not modified. A null value makes the PatientProtocols overload throw.
            foreach (var keyValueResult in result.PatientProtocols)
                keyValueResult.Value.ChangeIdToPublicId();
        }
        //    LibId        PublicId         Lib.Id
        public static void ChangeIdToPublicId(this Api.Integration.Models.Response.Shared.Front.GetPatientsProtocolsByAuthorAuthKey result)
        {
            // Same walk as the overload above, for the author-keyed response type; both feed the
            // same private PatientProtocols overload.
            if (result == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Api.Integration.Models.Response.Shared.Front.GetPatientsProtocolsByAuthorAuthKey));
            if (result.PatientProtocols == null)
                throw new Api.Exceptions.InputNullReferenceException("PatientProtocols", typeof(Dictionary<string, Base.Front.PatientProtocols>));
            foreach (var keyValueResult in result.PatientProtocols)
                keyValueResult.Value.ChangeIdToPublicId();
        }

        //    LibId        PublicId         Lib.Id
        private static void ChangeIdToPublicId(this Base.Front.PatientProtocols patientProtocols)
        {
            // Null checks here are strict: a null group list throws instead of being skipped,
            // unlike the optional Events and SatelliteData checks further down.
            if (patientProtocols == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.PatientProtocols));
            if (patientProtocols.ProtocolGroups == null)
                throw new Api.Exceptions.InputNullReferenceException("ProtocolGroups", typeof(List<Base.Front.ProtocolGroup>));
            foreach (var protocolGroup in patientProtocols.ProtocolGroups)
                protocolGroup.ChangeIdToPublicId();
        }
        //    LibId        PublicId         Lib.Id
        private static void ChangeIdToPublicId(this Base.Front.ProtocolGroup protocolGroup)
        {
            // A group with a null Data list throws; an empty list is simply a no-op.
            if (protocolGroup == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.ProtocolGroup));
            if (protocolGroup.Data == null)
                throw new Api.Exceptions.InputNullReferenceException("Data", typeof(List<Base.Front.Shared.ProtocolInterface>));
            foreach (var protocolInterface in protocolGroup.Data)
                protocolInterface.ChangeIdToPublicId();
        }
        //    LibId        PublicId         Lib.Id
        public static void ChangeIdToPublicId(this Base.Front.Shared.ProtocolInterface protocolInterface)
        {
            // Public so that a single protocol can be converted without its surrounding response;
            // the reference fields are converted first, then the protocol's own id, then events
            // and satellite data.
            if (protocolInterface == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.Shared.ProtocolInterface));
            // Each reference is an ObjectConcept whose PublicId is built from a fixed lib number
            // passed here together with the concept's Id; Patient gets 119 and Author gets 120.
            if (protocolInterface.Patient != null)
                protocolInterface.Patient.ChangeIdToPublicId(119);
            if (protocolInterface.Author != null)
                protocolInterface.Author.ChangeIdToPublicId(120);
            // Department and Clinic are both passed lib 121, so their PublicIds are built with the
            // same lib value.
            if (protocolInterface.Department != null)
                protocolInterface.Department.ChangeIdToPublicId(121);
            if (protocolInterface.Clinic != null)
                protocolInterface.Clinic.ChangeIdToPublicId(121);

            // A LibId of 0 is treated as "no id": PublicId is left untouched. For example, LibId
            // 42 gives PublicId "42" and LibId 0, while LibId 0 keeps whatever PublicId already
            // holds.
            if (protocolInterface.LibId != 0)
            {
                // PublicId must be read from LibId before LibId is zeroed; swapping these two
                // lines would always publish "0".
                protocolInterface.PublicId = protocolInterface.LibId.ToString();
                protocolInterface.LibId = 0;
            }
            // Events are optional: a null or empty list is skipped, but a null element inside the
            // list throws from the event overload.
            if (protocolInterface.Events != null && protocolInterface.Events.Count > 0)
                foreach (var tevent in protocolInterface.Events)
                    tevent.ChangeIdToPublicId();
            // Satellite data is optional at this level; the overload chosen depends on the
            // declared type of SatelliteData.
            if (protocolInterface.SatelliteData != null)
                protocolInterface.SatelliteData.ChangeIdToPublicId();
        }

        //    Id           PublicId         Lib.Id
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.ObjectConcept concept, ushort lib)
        {
            // Unlike the LibId nodes, a concept is always converted, even when Id is 0, because
            // there is no zero guard.
            if (concept == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.ObjectConcept));
            // GetLongID combines the fixed lib number and the concept's Id into one long value;
            // its decimal text becomes PublicId and Id is cleared.
            concept.PublicId = UMKBCoreAPI.Common.Converters.GetLongID(lib, concept.Id).ToString();
            concept.Id = 0;
        }
        //    LibId        PublicId         Lib.Id
        private static void ChangeIdToPublicId(this Base.Front.Shared.EventInterface tevent)
        {
            if (tevent == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.Shared.EventInterface));
            // Same zero guard as the protocol: an event with LibId 0 keeps its current PublicId.
            if (tevent.LibId != 0)
            {
                tevent.PublicId = tevent.LibId.ToString();
                tevent.LibId = 0;
            }
            // Clarifications can nest, so the clarification overload recurses through its own
            // Clarifications list, once per level of nesting.
            if (tevent.Clarifications != null && tevent.Clarifications.Count > 0)
                foreach (var clarification in tevent.Clarifications)
                    clarification.ChangeIdToPublicId();
            if (tevent.SatelliteData != null)
                tevent.SatelliteData.ChangeIdToPublicId();
        }
        //    LibId        PublicId         Lib.Id
        private static void ChangeIdToPublicId(this Base.Front.Shared.ClarificationInterface clarification)
        {
            if (clarification == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.Shared.ClarificationInterface));
            // Identical rule to events: non-zero LibId is moved to PublicId as decimal text and
            // then zeroed.
            if (clarification.LibId != 0)
            {
                clarification.PublicId = clarification.LibId.ToString();
                clarification.LibId = 0;
            }
            // Recursion ends where a clarification has a null or empty Clarifications list.
            if (clarification.Clarifications != null && clarification.Clarifications.Count > 0)
                foreach (var clarificationInter in clarification.Clarifications)
                    clarificationInter.ChangeIdToPublicId();
            if (clarification.SatelliteData != null)
                clarification.SatelliteData.ChangeIdToPublicId();
        }
        //    LibId        PublicId         Lib.Id
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.Satellite.ProtocolContainerAdapter container)
        {
            // Only VisualDatas are walked for this container type; it has no value lists.
            if (container == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.ProtocolContainerAdapter));
            // A missing VisualDatas list ends the walk quietly instead of throwing, so protocol
            // satellite data without visuals is accepted.
            if (container.VisualDatas == null)
                return;
            foreach (var visualData in container.VisualDatas)
                visualData.ChangeIdToPublicId();
        }
        //    LibId        PublicId         Lib.Id
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.Satellite.Visual.VisualDataAdapter visualData)
        {
            if (visualData == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Visual.VisualDataAdapter));
            // Categories is enumerated without a null check, so it must be non-null for every
            // visual data item.
            foreach (var categori in visualData.Categories)
                categori.ChangeIdToPublicId();
        }
        //    LibId        PublicId         Lib.Id
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.Satellite.Visual.Shared.CategoriAdapter categori)
        {
            if (categori == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Visual.Shared.CategoriAdapter));
            // Categories are plain ids: no lib is combined in, and there is no zero guard, so Id 0
            // becomes PublicId "0".
            categori.PublicId = categori.Id.ToString();
            categori.Id = 0;
        }
        //    LibId        PublicId         Lib.Id
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.Satellite.ContainerAdapter container)
        {
            if (container == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.ContainerAdapter));
            // Each of the five value lists is optional; null or empty lists are skipped, and every
            // non-empty list is converted element by element.
            if (container.ValueConcepts != null && container.ValueConcepts.Count > 0)
                foreach (var valueConcept in container.ValueConcepts)
                    valueConcept.ChangeIdToPublicId();
            if (container.ValueUnits != null && container.ValueUnits.Count > 0)
                foreach (var valueUnit in container.ValueUnits)
                    valueUnit.ChangeIdToPublicId();
            if (container.ValueRangeUnits != null && container.ValueRangeUnits.Count > 0)
                foreach (var valueRangeUnit in container.ValueRangeUnits)
                    valueRangeUnit.ChangeIdToPublicId();
            if (container.ValueRatioUnits != null && container.ValueRatioUnits.Count > 0)
                foreach (var valueRatioUnit in container.ValueRatioUnits)
                    valueRatioUnit.ChangeIdToPublicId();
            if (container.ValueRatio2Units != null && container.ValueRatio2Units.Count > 0)
                foreach (var valueRatio2Unit in container.ValueRatio2Units)
                    valueRatio2Unit.ChangeIdToPublicId();
        }
        //    Lib Id       PublicId
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueConceptAdapter valueConcept)
        {
            if (valueConcept == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueConceptAdapter));
            // The explicit casts narrow Lib and Id to the ushort and uint that GetLongID takes.
            // Both fields are then zeroed, so after this call only PublicId carries the identity.
            valueConcept.PublicId = UMKBCoreAPI.Common.Converters.GetLongID((ushort)valueConcept.Lib, (uint)valueConcept.Id).ToString();
            valueConcept.Lib = 0;
            valueConcept.Id = 0;
        }
        //   Unit        PublicId
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueUnitAdapter valueUnit)
        {
            if (valueUnit == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueUnitAdapter));
            // Units are copied as their decimal text with no lib combination; the same pattern
            // repeats for the range, ratio and second ratio unit adapters below.
            valueUnit.PublicId = valueUnit.Unit.ToString();
            valueUnit.Unit = 0;
        }
        //   Unit        PublicId
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueRangeUnitAdapter valueRangeUnit)
        {
            if (valueRangeUnit == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueRangeUnitAdapter));
            // Same conversion as ValueUnitAdapter: Unit becomes PublicId and is then zeroed.
            valueRangeUnit.PublicId = valueRangeUnit.Unit.ToString();
            valueRangeUnit.Unit = 0;
        }
        //   Unit        PublicId
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueRatioUnitAdapter valueRatioUnit)
        {
            if (valueRatioUnit == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueRatioUnitAdapter));
            // Same conversion again, for the ratio unit.
            valueRatioUnit.PublicId = valueRatioUnit.Unit.ToString();
            valueRatioUnit.Unit = 0;
        }
        //   Unit        PublicId
        private static void ChangeIdToPublicId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueRatio2UnitAdapter valueRatio2Unit)
        {
            if (valueRatio2Unit == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueRatio2UnitAdapter));
            // Same conversion again, for the second ratio unit.
            valueRatio2Unit.PublicId = valueRatio2Unit.Unit.ToString();
            valueRatio2Unit.Unit = 0;
        }

        //    PublicId     LibId            Lib.Id
        public static void ChangeIdToUMKBId(this Base.Front.Shared.ProtocolInterface protocolInterface)
        {
            // Reverse of ChangeIdToPublicId for one protocol. It is strict: a null, blank or
            // non-numeric PublicId on the protocol, any reference, any event or any clarification
            // throws PublicIdFormatException.
            if (protocolInterface == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.Shared.ProtocolInterface));
            // The reference overload parses PublicId as a long value and keeps only its id part,
            // so no lib number is passed in this direction.
            if (protocolInterface.Patient != null)
                protocolInterface.Patient.ChangeIdToUMKBId();
            if (protocolInterface.Author != null)
                protocolInterface.Author.ChangeIdToUMKBId();
            if (protocolInterface.Department != null)
                protocolInterface.Department.ChangeIdToUMKBId();
            if (protocolInterface.Clinic != null)
                protocolInterface.Clinic.ChangeIdToUMKBId();

            // Protocol ids are parsed as uint. "42" gives LibId 42; "-1", "4.2" or "4294967296"
            // fail and throw, and a null PublicId also fails because TryParse returns false for
            // null.
            if (!uint.TryParse(protocolInterface.PublicId, out uint id))
                throw new Api.Exceptions.PublicIdFormatException(protocolInterface.PublicId);
            protocolInterface.LibId = id;
            // Clearing PublicId after copying makes the numeric field the only id left, which
            // mirrors the forward direction.
            protocolInterface.PublicId = null;

            // Events use the strict event overload, so every event must already carry a PublicId.
            if (protocolInterface.Events != null && protocolInterface.Events.Count > 0)
                foreach (var tevent in protocolInterface.Events)                    
                    tevent.ChangeIdToUMKBId();
            if (protocolInterface.SatelliteData != null)
                protocolInterface.SatelliteData.ChangeIdToUMKBId();
        }

        //    PublicId     LibId            Lib.Id
        public static void ChangeIdToUMKBIdNoException(this Base.Front.Shared.ProtocolInterface protocolInterface)
        {
            // Tolerant variant for protocols whose own, event or clarification ids may be absent:
            // a blank PublicId is skipped, but a present, unparsable one still throws.
            if (protocolInterface == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.Shared.ProtocolInterface));
            // The references still go through the strict concept overload, so a Patient, Author,
            // Department or Clinic with a blank PublicId throws even here.
            if (protocolInterface.Patient != null)
                protocolInterface.Patient.ChangeIdToUMKBId();
            if (protocolInterface.Author != null)
                protocolInterface.Author.ChangeIdToUMKBId();
            if (protocolInterface.Department != null)
                protocolInterface.Department.ChangeIdToUMKBId();
            if (protocolInterface.Clinic != null)
                protocolInterface.Clinic.ChangeIdToUMKBId();
            
            // Null, empty or whitespace-only PublicId leaves LibId as it is and moves on to the
            // children.
            if (!string.IsNullOrWhiteSpace(protocolInterface.PublicId))
            {
                if (!uint.TryParse(protocolInterface.PublicId, out uint id))
                    throw new Api.Exceptions.PublicIdFormatException(protocolInterface.PublicId);
                protocolInterface.LibId = id;
                protocolInterface.PublicId = null;
            }

            // Events are routed to the tolerant event overload, which in turn routes
            // clarifications to the tolerant clarification overload.
            if (protocolInterface.Events != null && protocolInterface.Events.Count > 0)
                foreach (var tevent in protocolInterface.Events)
                    tevent.ChangeIdToUMKBIdNoException();
            // Satellite data always uses the strict overload, so its category and value ids must
            // be present and numeric.
            if (protocolInterface.SatelliteData != null)
                protocolInterface.SatelliteData.ChangeIdToUMKBId();
        }
        //    PublicId     Id               Lib.Id
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.ObjectConcept concept)
        {
            // Concept ids are parsed as ulong because the forward direction wrote the combined
            // long value produced by GetLongID.
            if (concept == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.ObjectConcept));
            if (!ulong.TryParse(concept.PublicId, out ulong longId))
                throw new Api.Exceptions.PublicIdFormatException(concept.PublicId);
            // GetPairID splits the parsed ulong into a ushort lib and a uint id; only the id is
            // stored on the concept, and the lib value stays in the local variable.
            UMKBCoreAPI.Common.Converters.GetPairID(longId, out ushort lib, out uint id);
            concept.Id = id;
            concept.PublicId = null;
        }
        //    PublicId     LibId            Lib.Id
        private static void ChangeIdToUMKBId(this Base.Front.Shared.EventInterface tevent)
        {
            // Null events throw; the event's own PublicId is then required.
            if (tevent == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.Shared.EventInterface));
            // Event and clarification ids are parsed as ulong, unlike the protocol and category
            // ids, which are parsed as uint, so values above the uint range are accepted here.
            if (!ulong.TryParse(tevent.PublicId, out ulong id))
                throw new Api.Exceptions.PublicIdFormatException(tevent.PublicId);
            tevent.LibId = id;
            tevent.PublicId = null;
            // Nested clarifications and satellite data are converted after the event's own id, in
            // the same order as the forward direction.
            if (tevent.Clarifications != null && tevent.Clarifications.Count > 0)
                foreach (var clarification in tevent.Clarifications)
                    clarification.ChangeIdToUMKBId();
            if (tevent.SatelliteData != null)
                tevent.SatelliteData.ChangeIdToUMKBId();
        }
        //    PublicId     LibId            Lib.Id
        private static void ChangeIdToUMKBIdNoException(this Base.Front.Shared.EventInterface tevent)
        {
            if (tevent == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.Shared.EventInterface));
            // A blank event PublicId is allowed and skipped; anything else must parse as ulong or
            // PublicIdFormatException is thrown.
            if (!string.IsNullOrWhiteSpace(tevent.PublicId))
            {
                if (!ulong.TryParse(tevent.PublicId, out ulong id))
                    throw new Api.Exceptions.PublicIdFormatException(tevent.PublicId);
                tevent.LibId = id;
                tevent.PublicId = null;
            }
            // The tolerant rule carries down into every level of nested clarifications.
            if (tevent.Clarifications != null && tevent.Clarifications.Count > 0)
                foreach (var clarification in tevent.Clarifications)
                    clarification.ChangeIdToUMKBIdNoException();
            if (tevent.SatelliteData != null)
                tevent.SatelliteData.ChangeIdToUMKBId();
        }
        //    PublicId     LibId            Lib.Id
        private static void ChangeIdToUMKBId(this Base.Front.Shared.ClarificationInterface clarification)
        {
            // Strict per-clarification conversion; it recurses through the nested Clarifications
            // list with the same strict rules.
            if (clarification == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.Shared.ClarificationInterface));
            // A missing PublicId on any clarification at any depth aborts the whole walk, with
            // earlier nodes already converted.
            if (!ulong.TryParse(clarification.PublicId, out ulong id))
                throw new Api.Exceptions.PublicIdFormatException(clarification.PublicId);
            clarification.LibId = id;
            clarification.PublicId = null;
            if (clarification.Clarifications != null && clarification.Clarifications.Count > 0)
                foreach (var clarificationInter in clarification.Clarifications)
                    clarificationInter.ChangeIdToUMKBId();
            if (clarification.SatelliteData != null)
                clarification.SatelliteData.ChangeIdToUMKBId();
        }
        //    PublicId     LibId            Lib.Id
        private static void ChangeIdToUMKBIdNoException(this Base.Front.Shared.ClarificationInterface clarification)
        {
            // Tolerant counterpart used only from the tolerant event overload and from itself.
            if (clarification == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Front.Shared.ClarificationInterface));
            // Blank ids are skipped; a non-blank id must be a valid ulong.
            if (!string.IsNullOrWhiteSpace(clarification.PublicId))
            {
                if (!ulong.TryParse(clarification.PublicId, out ulong id))
                    throw new Api.Exceptions.PublicIdFormatException(clarification.PublicId);
                clarification.LibId = id;
                clarification.PublicId = null;
            }
            if (clarification.Clarifications != null && clarification.Clarifications.Count > 0)
                foreach (var clarificationInter in clarification.Clarifications)
                    clarificationInter.ChangeIdToUMKBIdNoException();
            // Satellite data is still converted strictly, even inside the tolerant walk.
            if (clarification.SatelliteData != null)
                clarification.SatelliteData.ChangeIdToUMKBId();
        }
        //    PublicId     LibId            Lib.Id
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.Satellite.ProtocolContainerAdapter container)
        {
            if (container == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.ProtocolContainerAdapter));
            // As in the forward direction, a null VisualDatas list is accepted and nothing is
            // parsed.
            if (container.VisualDatas == null)
                return;
            foreach (var visualData in container.VisualDatas)
                visualData.ChangeIdToUMKBId();
        }
        //    PublicId     LibId            Lib.Id
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.Satellite.Visual.VisualDataAdapter visualData)
        {
            // Categories must be non-null here as well, because it is enumerated directly.
            if (visualData == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Visual.VisualDataAdapter));
            foreach (var categori in visualData.Categories)
                categori.ChangeIdToUMKBId();
        }
        //    PublicId     LibId            Lib.Id
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.Satellite.Visual.Shared.CategoriAdapter categori)
        {
            if (categori == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Visual.Shared.CategoriAdapter));
            // Category ids are parsed as uint to match the uint Id that the forward direction
            // printed.
            if (!uint.TryParse(categori.PublicId, out uint id))
                throw new Api.Exceptions.PublicIdFormatException(categori.PublicId);
            categori.Id = id;
            categori.PublicId = null;
        }
        //    PublicId     LibId            Lib.Id
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.Satellite.ContainerAdapter container)
        {
            if (container == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.ContainerAdapter));
            // Each optional list is restored element by element; a single bad PublicId stops the
            // loop midway.
            if (container.ValueConcepts != null && container.ValueConcepts.Count > 0)
                foreach (var valueConcept in container.ValueConcepts)
                    valueConcept.ChangeIdToUMKBId();
            if (container.ValueUnits != null && container.ValueUnits.Count > 0)
                foreach (var valueUnit in container.ValueUnits)
                    valueUnit.ChangeIdToUMKBId();
            if (container.ValueRangeUnits != null && container.ValueRangeUnits.Count > 0)
                foreach (var valueRangeUnit in container.ValueRangeUnits)
                    valueRangeUnit.ChangeIdToUMKBId();
            if (container.ValueRatioUnits != null && container.ValueRatioUnits.Count > 0)
                foreach (var valueRatioUnit in container.ValueRatioUnits)
                    valueRatioUnit.ChangeIdToUMKBId();
            if (container.ValueRatio2Units != null && container.ValueRatio2Units.Count > 0)
                foreach (var valueRatio2Unit in container.ValueRatio2Units)
                    valueRatio2Unit.ChangeIdToUMKBId();
        }
        //    PublicId     Lib Id
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueConceptAdapter valueConcept)
        {
            if (valueConcept == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueConceptAdapter));
            // The ulong text written by GetLongID is parsed back and split into lib and id.
            if (!ulong.TryParse(valueConcept.PublicId, out ulong longId))
                throw new Api.Exceptions.PublicIdFormatException(valueConcept.PublicId);
            UMKBCoreAPI.Common.Converters.GetPairID(longId, out ushort lib, out uint id);
            // Both halves are restored here, unlike the ObjectConcept overload, so Lib and Id
            // again hold the values that went into the forward conversion.
            valueConcept.Lib = lib;
            valueConcept.Id = id;
            valueConcept.PublicId = null;
        }
        //    PublicId     Unit
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueUnitAdapter valueUnit)
        {
            if (valueUnit == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueUnitAdapter));
            // Unit ids are parsed as uint; the same parse and clear rule repeats for range, ratio
            // and second ratio units.
            if (!uint.TryParse(valueUnit.PublicId, out uint id))
                throw new Api.Exceptions.PublicIdFormatException(valueUnit.PublicId);
            valueUnit.Unit = id;
            valueUnit.PublicId = null;
        }
        //    PublicId     Unit
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueRangeUnitAdapter valueRangeUnit)
        {
            if (valueRangeUnit == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueRangeUnitAdapter));
            // Same uint parse as ValueUnitAdapter; a bad value throws PublicIdFormatException.
            if (!uint.TryParse(valueRangeUnit.PublicId, out uint id))
                throw new Api.Exceptions.PublicIdFormatException(valueRangeUnit.PublicId);
            valueRangeUnit.Unit = id;
            valueRangeUnit.PublicId = null;
        }
        //    PublicId     Unit
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueRatioUnitAdapter valueRatioUnit)
        {
            if (valueRatioUnit == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueRatioUnitAdapter));
            // Same uint parse, for the ratio unit.
            if (!uint.TryParse(valueRatioUnit.PublicId, out uint id))
                throw new Api.Exceptions.PublicIdFormatException(valueRatioUnit.PublicId);
            valueRatioUnit.Unit = id;
            valueRatioUnit.PublicId = null;
        }
        //    PublicId     Unit
        private static void ChangeIdToUMKBId(this Base.Models.Api.Request.Shared.Satellite.Table.ValueRatio2UnitAdapter valueRatio2Unit)
        {
            if (valueRatio2Unit == null)
                throw new Api.Exceptions.InputNullReferenceException(typeof(Base.Models.Api.Request.Shared.Satellite.Table.ValueRatio2UnitAdapter));
            // Same uint parse, for the second ratio unit.
            if (!uint.TryParse(valueRatio2Unit.PublicId, out uint id))
                throw new Api.Exceptions.PublicIdFormatException(valueRatio2Unit.PublicId);
            valueRatio2Unit.Unit = id;
            valueRatio2Unit.PublicId = null;
        }
    }
}
