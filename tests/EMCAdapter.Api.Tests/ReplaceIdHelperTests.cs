/*
 * Round-trips a protocol tree through ChangeIdToPublicId and ChangeIdToUMKBId and checks the
 * public id strings and the restored numeric ids. Protocol builds a tree with every kind of node
 * that these tests check: the protocol, patient and author concepts, nested clarifications, value
 * concepts, units and visual categories. Each node gets a distinct number so that each field can
 * be traced. The forward pass writes strings and zeroes the numeric fields, and the reverse pass
 * parses the strings back and clears PublicId. Other tests cover the lenient reverse pass,
 * malformed strings and null nodes.
 */
using System.Collections.Generic;
using EMCAdapter.Api.Common.Front;
using EMCAdapter.Api.Exceptions;
using EMCAdapter.Api.Integration.Models.Response.Shared.Front;
using EMCAdapter.Base.Front;
using EMCAdapter.Base.Front.Shared;
using EMCAdapter.Base.Models.Api.Request.Shared;
using EMCAdapter.Base.Models.Api.Request.Shared.Satellite;
using EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Table;
using EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Visual;
using EMCAdapter.Base.Models.Api.Request.Shared.Satellite.Visual.Shared;
using Xunit;

namespace EMCAdapter.Api.Tests
{
    public class ReplaceIdHelperTests
    {
        private static ProtocolInterface Protocol() => new ProtocolInterface
        {
            LibId = 5,
            Patient = new ObjectConcept { Id = 10 },
            Author = new ObjectConcept { Id = 11 },
            Events = new List<EventInterface>
            {
                new EventInterface
                {
                    LibId = 7,
                    Clarifications = new List<ClarificationInterface>
                    {
                        new ClarificationInterface
                        {
                            LibId = 8,
                            Clarifications = new List<ClarificationInterface> { new ClarificationInterface { LibId = 9 } }
                        }
                    },
                    SatelliteData = new ContainerAdapter
                    {
                        ValueConcepts = new List<ValueConceptAdapter> { new ValueConceptAdapter { Lib = 3, Id = 4 } },
                        ValueUnits = new List<ValueUnitAdapter> { new ValueUnitAdapter { Unit = 6 } },
                        ValueRatio2Units = new List<ValueRatio2UnitAdapter> { new ValueRatio2UnitAdapter { Unit = 13 } }
                    }
                }
            },
            SatelliteData = new ProtocolContainerAdapter
            {
                VisualDatas = new List<VisualDataAdapter>
                {
                    new VisualDataAdapter { Categories = new List<CategoriAdapter> { new CategoriAdapter { Id = 12 } } }
                }
            }
        };

        /// <summary>
        /// Places the protocol under patient key "10" inside one group, which is the shape that
        /// ChangeIdToPublicId walks from.
        /// </summary>
        private static GetProtocolsByPatientAuthKey Result(ProtocolInterface protocol) => new GetProtocolsByPatientAuthKey
        {
            PatientProtocols = new Dictionary<string, PatientProtocols>
            {
                ["10"] = new PatientProtocols
                {
                    ProtocolGroups = new List<ProtocolGroup> { new ProtocolGroup { Data = new List<ProtocolInterface> { protocol } } }
                }
            }
        };

        [Fact]
        public void ProtocolTreeGoesToPublicIdsAndBack()
        {
            var protocol = Protocol();
            // The call goes through the wrapping result, so the walk has to reach the protocol
            // through the dictionary and the group.
            Result(protocol).ChangeIdToPublicId();

            var tevent = protocol.Events[0];
            var satellite = tevent.SatelliteData;
            // The protocol's LibId 5 becomes "5", and the numeric field is zeroed.
            Assert.Equal(("5", 0u), (protocol.PublicId, protocol.LibId));
            // Patient and author become long ids with 119 and 120 in the high 32 bits, built like
            // Converters.GetLongID. For example, (119 << 32) | 10 = 511101108224 + 10 =
            // 511101108234.
            Assert.Equal(((119UL << 32) | 10).ToString(), protocol.Patient.PublicId);
            Assert.Equal(((120UL << 32) | 11).ToString(), protocol.Author.PublicId);
            Assert.Equal(0u, protocol.Patient.Id);
            Assert.Equal("7", tevent.PublicId);
            Assert.Equal("9", tevent.Clarifications[0].Clarifications[0].PublicId);
            // The value concept uses its own Lib in the high bits: (3 << 32) | 4 = 12884901892.
            // Lib and Id are then set to 0.
            Assert.Equal(((3UL << 32) | 4).ToString(), satellite.ValueConcepts[0].PublicId);
            Assert.Equal((0, 0L), (satellite.ValueConcepts[0].Lib, satellite.ValueConcepts[0].Id));
            // Units and categories become plain decimal strings of their numbers.
            Assert.Equal("6", satellite.ValueUnits[0].PublicId);
            Assert.Equal("13", satellite.ValueRatio2Units[0].PublicId);
            Assert.Equal("12", protocol.SatelliteData.VisualDatas[0].Categories[0].PublicId);

            // The reverse pass can start directly from the protocol.
            protocol.ChangeIdToUMKBId();

            // PublicId goes back to null, and LibId is parsed back to 5.
            Assert.Equal((null, 5u), (protocol.PublicId, protocol.LibId));
            Assert.Equal(10u, protocol.Patient.Id);
            Assert.Equal(11u, protocol.Author.Id);
            Assert.Equal(7UL, tevent.LibId);
            Assert.Equal(9UL, tevent.Clarifications[0].Clarifications[0].LibId);
            Assert.Equal((3, 4L), (satellite.ValueConcepts[0].Lib, satellite.ValueConcepts[0].Id));
            Assert.Equal(6L, satellite.ValueUnits[0].Unit);
            Assert.Equal(13L, satellite.ValueRatio2Units[0].Unit);
            Assert.Equal(12u, protocol.SatelliteData.VisualDatas[0].Categories[0].Id);
        }

        [Fact]
        public void LenientPassKeepsTheLibIdOfABlankPublicId()
        {
            // A blank PublicId on the first event keeps its LibId 7. The protocol has no PublicId
            // and keeps LibId 5, while "8" is parsed into the second event.
            var protocol = new ProtocolInterface
            {
                LibId = 5,
                Events = new List<EventInterface> { new EventInterface { LibId = 7, PublicId = " " }, new EventInterface { PublicId = "8" } }
            };

            protocol.ChangeIdToUMKBIdNoException();

            Assert.Equal(5u, protocol.LibId);
            Assert.Equal(7UL, protocol.Events[0].LibId);
            Assert.Equal(8UL, protocol.Events[1].LibId);
            // The strict pass does not accept a protocol with no PublicId.
            Assert.Throws<PublicIdFormatException>(() => new ProtocolInterface().ChangeIdToUMKBId());
        }

        [Fact]
        public void MalformedPublicIdThrows()
        {
            // Even the lenient pass throws on "x7", which is neither blank nor a number.
            var protocol = new ProtocolInterface { PublicId = "5", Events = new List<EventInterface> { new EventInterface { PublicId = "x7" } } };

            Assert.Throws<PublicIdFormatException>(() => protocol.ChangeIdToUMKBIdNoException());
            // 4294967296 is uint.MaxValue + 1, which does not fit the 32-bit LibId, so the strict
            // pass throws.
            Assert.Throws<PublicIdFormatException>(() => new ProtocolInterface { PublicId = "4294967296" }.ChangeIdToUMKBId());
        }

        [Fact]
        public void NullNodeThrows()
        {
            // Three cases each raise InputNullReferenceException: a result with no
            // PatientProtocols, a null event in the list, and a PatientProtocols with no groups.
            Assert.Throws<InputNullReferenceException>(() => new GetProtocolsByPatientAuthKey().ChangeIdToPublicId());
            Assert.Throws<InputNullReferenceException>(() => Result(new ProtocolInterface { Events = new List<EventInterface> { null } }).ChangeIdToPublicId());
            Assert.Throws<InputNullReferenceException>(() => new GetPatientsProtocolsByAuthorAuthKey
            {
                PatientProtocols = new Dictionary<string, PatientProtocols> { ["1"] = new PatientProtocols() }
            }.ChangeIdToPublicId());
        }
    }
}
