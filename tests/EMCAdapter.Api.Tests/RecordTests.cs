/*
 * Drives record writing, reading, formalizing and cache reloading through the HTTP endpoints. Each
 * test uses a key granted on the factory's billing. Records go in as JSON or as multipart form
 * data and are read back by date, by protocol id, by patient id and by group. AssertElements fixes
 * how the service formalizes Text, and several tests reuse it after different paths (JSON, file
 * bytes, form upload, failed cache reload) to show that they all give the same result.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace EMCAdapter.Api.Tests
{
    /// <summary>
    /// The record endpoints at api/Write, api/Utility, api/Read and api/Technical, with a key that the
    /// test granted on the billing stand-in.
    /// </summary>
    public class RecordTests : IDisposable
    {
        /// <summary>
        /// The text is an introductory line, a section heading with a value that runs onto a second
        /// line, another heading, and the first heading again in lower case. AssertElements shows
        /// what the service makes of it.
        /// </summary>
        private const string Text = "Вводная строка\nЖалобы: боль\nв груди\nДиагноз: ОРВИ\nжалобы: кашель";

        private readonly ServiceFactory _service = new ServiceFactory();
        private readonly string _key;

        public RecordTests()
        {
            // The key is unique to this instance and is granted with user id 1.
            _key = _service.GrantedKey();
        }

        public void Dispose() => _service.Dispose();

        private Task<JsonElement> Write(object record)
            => _service.PostAsync("api/Write/WriteRecord", new { key = _key, record });

        /// <summary>
        /// Builds a multipart form and leaves out the key field when key is null. Text is always
        /// sent as file_0 under the given file name, so only the name's extension and the fields
        /// change between calls.
        /// </summary>
        private Task<JsonElement> PostForm(string path, string key, string fileName, params (string Name, string Value)[] fields)
        {
            var form = new MultipartFormDataContent();
            if (key != null)
                form.Add(new StringContent(key), "key");
            foreach (var field in fields)
                form.Add(new StringContent(field.Value), field.Name);
            form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(Text)), "file_0", fileName);
            return ServiceFactory.ReadAsync(_service.Client.PostAsync(path, form));
        }

        /// <summary>
        /// Section id 1 gathers the lines under both headings, matched without regard to case,
        /// joined by newlines in order: "боль", "в груди", "кашель". Section id 8 holds only the
        /// diagnosis. The introductory line appears in neither section.
        /// </summary>
        private static void AssertElements(JsonElement response)
        {
            Assert.Equal("200", response.Code());
            var elements = response.GetProperty("emcRecords").EnumerateArray().ToArray();
            Assert.Equal(2, elements.Length);
            Assert.Equal(1, elements[0].GetProperty("id").GetInt32());
            Assert.Equal("боль\nв груди\nкашель", elements[0].GetProperty("value").GetString());
            Assert.Equal(8, elements[1].GetProperty("id").GetInt32());
            Assert.Equal("ОРВИ", elements[1].GetProperty("value").GetString());
        }

        [Fact]
        public async Task WrittenRecordsReadBackByDateProtocolIdsPatientIdsAndGroups()
        {
            var patientName = Guid.NewGuid().ToString("N");
            // With an explicit patientId, the result echoes that id.
            var byId = (await Write(new { patientId = "4000000001", groupId = "g1", date = "2026-12-01T10:00:00", text = "Жалобы: боль" })).GetProperty("result");
            // Writing by name makes the service assign a patient id.
            var byName = (await Write(new { patientName, groupId = "g2", date = "2026-12-02T10:00:00", text = "Диагноз: ОРВИ" })).GetProperty("result");
            // Writing again with the same name must return the same id.
            var again = (await Write(new { patientName, groupId = "g1", date = "2026-12-03T10:00:00", text = "Диагноз: ОРВИ" })).GetProperty("result");
            var patientId = byName.GetProperty("patientId").GetUInt32().ToString();
            Assert.Equal(patientId, again.GetProperty("patientId").GetUInt32().ToString());
            Assert.Equal(4000000001u, byId.GetProperty("patientId").GetUInt32());

            // The date query at midnight on 2026-12-01 returns only the record written at 10:00
            // that day.
            var byDate = await _service.PostAsync("api/Read/ReadRecordByDate", new { key = _key, patientId = 4000000001u, date = "2026-12-01T00:00:00" });
            Assert.Equal("Жалобы: боль", byDate.GetProperty("result").GetProperty("records").EnumerateArray().Single().GetProperty("text").GetString());

            // The "unknown" id is left out of the reply. The names that come back equal the first
            // two ids, in request order.
            var protocolIds = new[] { byId.GetProperty("protocolId").GetString(), byName.GetProperty("protocolId").GetString(), "unknown" };
            var protocols = (await _service.PostAsync("api/Read/ReadProtocolsByProtocolIds", new { key = _key, protocolIds })).GetProperty("result").GetProperty("protocols");
            Assert.Equal(protocolIds.Take(2), protocols.EnumerateObject().Select(protocol => protocol.Name));

            // dateFrom 2026-12-02 removes the single 12-01 record of 4000000001, leaving it an
            // empty protocol set. The named patient's records from 12-02 and 12-03 both remain.
            var byPatients = (await _service.PostAsync("api/Read/ReadProtocolsByPatientIds", new { key = _key, patientIds = new[] { "4000000001", patientId }, dateFrom = "2026-12-02T00:00:00" }))
                .GetProperty("result").GetProperty("patientProtocols");
            Assert.Empty(byPatients.GetProperty("4000000001").GetProperty("protocols").EnumerateObject());
            Assert.Equal(2, byPatients.GetProperty(patientId).GetProperty("protocols").EnumerateObject().Count());

            // dateTo 2026-12-02 23:00 drops the g1 record from 12-03, so g1 is empty. Only the g2
            // record from 12-02 comes back.
            var patientGroupIds = new System.Collections.Generic.Dictionary<string, string[]> { [patientId] = new[] { "g1", "g2" } };
            var groups = (await _service.PostAsync("api/Read/GetProtocolIdsByGroupIds", new { key = _key, patientGroupIds, dateTo = "2026-12-02T23:00:00" }))
                .GetProperty("result").GetProperty("groupProtocolIds").GetProperty(patientId);
            Assert.Empty(groups.GetProperty("g1").EnumerateArray());
            Assert.Equal(byName.GetProperty("protocolId").GetString(), groups.GetProperty("g2").EnumerateArray().Single().GetString());
        }

        [Fact]
        public async Task FormalizesRecordIntoElementsAndIntoNormalizedRecord()
        {
            AssertElements(await _service.PostAsync("api/Utility/FormalizeEMCRecords", new { key = _key, record = new { text = Text } }));

            var record = await _service.PostAsync("api/Utility/FormalizeRecord", new { key = _key, record = new { patientId = "3", text = Text } });
            // FormalizeRecord rewrites the text as one heading per section followed by its
            // gathered value. It keeps the record's patientId as given.
            Assert.Equal("Жалобы: боль\nв груди\nкашель\nДиагноз: ОРВИ", record.GetProperty("record").GetProperty("text").GetString());
            Assert.Equal("3", record.GetProperty("record").GetProperty("patientId").GetString());
        }

        [Fact]
        public async Task WritesAndFormalizesFromFilesSentAsJsonAndAsFormData()
        {
            var bytes = Encoding.UTF8.GetBytes(Text);
            // The byte array is serialized as a base64 string in the JSON body. recordStatus is
            // sent as the number 1.
            var json = await _service.PostAsync("api/Write/WriteFile", new { key = _key, bytes, fileName = "record.txt", patientId = "12", recordStatus = 1 });
            Assert.Equal("200", json.Code());
            Assert.Equal(12u, json.GetProperty("result").GetProperty("patientId").GetUInt32());

            // recordStatus arrives as the form string "final". It is stored as status 2, and the
            // file text is stored unchanged.
            var form = await PostForm("api/Write/WriteFileAsFormData", _key, "record.txt", ("patientName", Guid.NewGuid().ToString("N")), ("recordStatus", "final"));
            Assert.Equal("200", form.Code());
            var protocolId = form.GetProperty("result").GetProperty("protocolId").GetString();
            var stored = (await _service.PostAsync("api/Read/ReadProtocolsByProtocolIds", new { key = _key, protocolIds = new[] { protocolId } }))
                .GetProperty("result").GetProperty("protocols").GetProperty(protocolId).GetProperty("record");
            Assert.Equal(2, stored.GetProperty("status").GetInt32());
            Assert.Equal(Text, stored.GetProperty("text").GetString());

            AssertElements(await _service.PostAsync("api/Utility/FormalizeEMCRecordsByFile", new { key = _key, bytes, fileName = "record.txt", patientId = "12" }));
            AssertElements(await PostForm("api/Utility/FormalizeEMCRecordsByFileAsFormData", _key, "record.txt", ("patientId", "12")));
        }

        [Fact]
        public async Task UpdateCacheRebuildsAndKeepsTheOldContainerWhenTheFileIsBroken()
        {
            // The reload succeeds with the file as shipped in the output directory.
            Assert.Equal("200", (await _service.PostAsync("api/Technical/UpdateCache", new { })).Code());

            // UpdateCache reads its elements from this file.
            var path = Path.Combine(AppContext.BaseDirectory, "Cache", "EMCElements.json");
            var elements = File.ReadAllText(path);
            try
            {
                // Truncated JSON makes the reload fail with 400. Formalizing still yields the same
                // elements, so the previously loaded container stays in use.
                File.WriteAllText(path, "{ \"Жалобы\": ");
                Assert.Equal("400", (await _service.PostAsync("api/Technical/UpdateCache", new { })).Code());
                AssertElements(await _service.PostAsync("api/Utility/FormalizeEMCRecords", new { key = _key, record = new { text = Text } }));
            }
            finally
            {
                // Puts the original content back so that later tests read a valid file.
                File.WriteAllText(path, elements);
            }
        }

        [Fact]
        public async Task UnpaidKeyGetsBillingsRefusalAndNothingIsWritten()
        {
            // A key that was never granted gets 403 and billing's refusal message.
            var refused = await _service.PostAsync("api/Write/WriteRecord", new { key = "unpaid", record = new { patientId = "77", text = Text } });
            Assert.Equal("403", refused.Code());
            Assert.Equal("Нет оплаченного доступа", refused.GetProperty("alert").GetProperty("message").GetString());

            // Patient 77 has no protocols afterwards, so nothing was stored before the refusal.
            var read = await _service.PostAsync("api/Read/ReadProtocolsByPatientIds", new { key = _key, patientIds = new[] { "77" } });
            Assert.Empty(read.GetProperty("result").GetProperty("patientProtocols").GetProperty("77").GetProperty("protocols").EnumerateObject());
        }

        [Fact]
        public async Task FormWithoutKeyIsForbidden()
        {
            // Without a key field, both form endpoints answer 403.
            Assert.Equal("403", (await PostForm("api/Write/WriteFileAsFormData", null, "record.txt", ("patientId", "12"))).Code());
            Assert.Equal("403", (await PostForm("api/Utility/FormalizeEMCRecordsByFileAsFormData", null, "record.txt", ("patientId", "12"))).Code());
        }

        [Fact]
        public async Task UnknownElementsBadPatientIdsAndNonTextFilesAreBadRequests()
        {
            // Text with no known section heading gets 400.
            Assert.Equal("400", (await Write(new { patientId = "1", text = "Просто текст без разделов" })).Code());
            // A non-numeric patientId gets 400, and so does a record with neither an id nor a
            // name.
            Assert.Equal("400", (await Write(new { patientId = "пациент", text = Text })).Code());
            Assert.Equal("400", (await Write(new { text = Text })).Code());
            // A non-numeric patient id in a read request gets 400.
            Assert.Equal("400", (await _service.PostAsync("api/Read/ReadProtocolsByPatientIds", new { key = _key, patientIds = new[] { "пациент" } })).Code());
            // The same text content sent under a .pdf name gets 400.
            Assert.Equal("400", (await PostForm("api/Write/WriteFileAsFormData", _key, "record.pdf", ("patientId", "12"))).Code());
        }
    }
}
