/*
 * Gates each EMC API operation behind a rights check by the billing service of the UMKB core API.
 * The constructor picks one of two application profiles by name. It binds a private delegate for
 * each operation to a handler carrying that profile's application id and the operation's api id,
 * and the public Check methods only invoke those delegates. Every handler goes through CheckKeys,
 * which reports pass or fail with an Alert, or CheckAuthKey, which also yields the user id the
 * service returns. The delegates are set once from the constructor and never reassigned, so the
 * profile is fixed for the object's lifetime.
 */
using System;
using EMCAdapter.Api.Delegates;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Requests.Billing;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Api.Authorization
{
    /// <summary>
    /// Apart from the core API handle and the delegates bound at construction it keeps no state,
    /// and nothing changes between calls, so one instance can serve repeated checks for its
    /// profile.
    /// </summary>
    public class CheckKeysApi
    {
        /// <summary>
        /// Public so callers can pass exactly the string SetDelegates matches; the match is exact
        /// and case-sensitive.
        /// </summary>
        public const string EMC_ADAPTER_APPLICATION_TYPE = "EMCAdapter";
        /// <summary>
        /// Application id sent with every check made in EMCAdapter mode.
        /// </summary>
        private const uint EMC_ADAPTER_APPLICATION = 593u;
        public const string SMART_EMC_APPLICATION_TYPE = "SmartEMC";
        /// <summary>
        /// Application id sent with every check made in SmartEMC mode.
        /// </summary>
        private const uint SMART_EMC_APPLICATION = 594u;

        /// <summary>
        /// Api ids for the EMCAdapter profile, one per operation; each is paired with
        /// EMC_ADAPTER_APPLICATION in one handler near the end of the class.
        /// </summary>
        private const uint WRITE_RECORD_ADAPTER = 598u;
        private const uint WRITE_FILE_ADAPTER = 599u;
        private const uint WRITE_FILE_BY_FORMDATA_ADAPTER = 600u;
        private const uint FORMALIZE_EMC_RECORD_ADAPTER = 601u;
        private const uint FORMALIZE_EMC_RECORD_FROM_FILE_ADAPTER = 611u;
        private const uint FORMALIZE_EMC_RECORD_FROM_FILE_BY_FORMDATA_ADAPTER = 612u;
        private const uint FORMALIZE_RECORD_ADAPTER = 679u;
        private const uint READ_RECORD_BY_DATE_ADAPTER = 647u;
        private const uint READ_PROTOCOLS_BY_PROTOCOL_IDS_ADAPTER = 648u;
        private const uint READ_PROTOCOLS_BY_PATIENT_IDS_ADAPTER = 654u;
        private const uint READ_PROTOCOL_IDS_BY_GROUP_IDS_ADAPTER = 724u;

        /// <summary>
        /// Api ids for the SmartEMC profile; the first eleven match the adapter operations, and the
        /// last eight exist only in this profile and are checked through CheckAuthKey.
        /// </summary>
        private const uint WRITE_RECORD_SMARTEMC = 605u;
        private const uint WRITE_FILE_SMARTEMC = 606u;
        private const uint WRITE_FILE_BY_FORMDATA_SMARTEMC = 607u;
        private const uint FORMALIZE_EMC_RECORD_SMARTEMC = 610u;
        private const uint FORMALIZE_EMC_RECORD_FROM_FILE_SMARTEMC = 613u;
        private const uint FORMALIZE_EMC_RECORD_FROM_FILE_BY_FORMDATA_SMARTEMC = 614u;
        private const uint FORMALIZE_RECORD_SMARTEMC = 678u;
        private const uint READ_RECORD_BY_DATE_SMARTEMC = 644u;
        private const uint READ_PROTOCOLS_BY_PROTOCOL_IDS_SMARTEMC = 645u;
        private const uint READ_PROTOCOLS_BY_PATIENT_IDS_SMARTEMC = 653u;
        private const uint READ_PROTOCOL_IDS_BY_GROUP_IDS_SMARTEMC = 723u;
        private const uint GET_PATIENTS_BY_AUTHKEY_SMARTEMC = 650u;
        private const uint GET_PROTOCOLS_BY_PATIENT_AUTHKEY_SMARTEMC = 655u;
        private const uint GET_PATIENTS_PROTOCOLS_BY_AUTHOR_AUTHKEY_SMARTEMC = 656u;
        private const uint GET_CREATION_PATTERN_BY_PROTOCOL_SMARTEMC = 675u;
        private const uint GET_CREATION_ELEMENTS_SMARTEMC = 676u;
        private const uint FORMALIZE_PROTOCOL_SMARTEMC = 677u;
        private const uint WRITE_PROTOCOL_SMARTEMC = 680u;
        private const uint REPLACE_PROTOCOL_SMARTEMC = 681u;

        /// <summary>
        /// Slots for the eleven operations both profiles support; each branch of SetDelegates fills
        /// all eleven.
        /// </summary>
        private CheckKeyDelegate WriteRecordDelegate;
        private CheckKeyDelegate WriteFileDelegate;
        private CheckKeyDelegate WriteFileAsFormaDataDelegate;
        private CheckKeyDelegate FormalizeEMСRecordsDelegate;
        private CheckKeyDelegate FormalizeEMСRecordsByFileDelegate;
        private CheckKeyDelegate FormalizeEMСRecordsByFormDataDelegate;
        private CheckKeyDelegate FormalizeRecordsDelegate;
        private CheckKeyDelegate ReadRecordByDateDelegate;
        private CheckKeyDelegate ReadProtocolsByProtocolIdsDelegate;
        private CheckKeyDelegate ReadProtocolsByPatientIdsDelegate;
        private CheckKeyDelegate ReadProtocolIdsByGroupIdsDelegate;
        /// <summary>
        /// User-id slots, assigned only in the SmartEMC branch; with the EMCAdapter profile they
        /// stay null, so the matching public Check methods are meant for SmartEMC instances only.
        /// </summary>
        private CheckAuthKeyDelegate GetPatientsByAuthKeyDelegate;
        private CheckAuthKeyDelegate GetProtocolsByPatientAuthKeyDelegate;
        private CheckAuthKeyDelegate GetPatientsProtocolsByAuthorAuthKeyDelegate;
        private CheckAuthKeyDelegate GetCreationPatternByProtocolDelegate;
        private CheckAuthKeyDelegate GetCreationElementsDelegate;
        private CheckAuthKeyDelegate FormalizeProtocolDelegate;
        private CheckAuthKeyDelegate WriteProtocolDelegate;
        private CheckAuthKeyDelegate ReplaceProtocolDelegate;

        /// <summary>
        /// Provides the Billing client that both check routines call each time they run.
        /// </summary>
        private readonly IUmkbApiInterface _umkbApiInterface;

        /// <summary>
        /// Binding happens inside the constructor, so an unrecognized applicationType makes
        /// construction itself fail instead of yielding an instance with unbound delegates.
        /// </summary>
        public CheckKeysApi(IUmkbApiInterface umkbApiInterface, string applicationType)
        {
            _umkbApiInterface = umkbApiInterface;
            SetDelegates(applicationType);
        }

        private void SetDelegates(string applicationType)
        {
            // A switch on a string compares it exactly, so a value such as "smartemc" or a null
            // value lands in default.
            switch (applicationType)
            {
                case EMC_ADAPTER_APPLICATION_TYPE:
                    // Each adapter slot gets its ...Adapter handler; the eight user-id slots are
                    // not touched here.
                    WriteRecordDelegate = new CheckKeyDelegate(WriteRecordAdapter);
                    WriteFileDelegate = new CheckKeyDelegate(WriteFileAdapter);
                    WriteFileAsFormaDataDelegate = new CheckKeyDelegate(WriteFileByFormDataAdapter);
                    FormalizeEMСRecordsDelegate = new CheckKeyDelegate(FormalizeEmcRecordAdapter);
                    FormalizeEMСRecordsByFileDelegate = new CheckKeyDelegate(FormalizeEmcRecordFromFileAdapter);
                    FormalizeEMСRecordsByFormDataDelegate = new CheckKeyDelegate(FormalizeEmcRecordFromFileByFormDataAdapter);
                    FormalizeRecordsDelegate = new CheckKeyDelegate(FormalizeRecordAdapter);
                    ReadRecordByDateDelegate = new CheckKeyDelegate(ReadRecordByDateAdapter);
                    ReadProtocolsByProtocolIdsDelegate = new CheckKeyDelegate(ReadProtocolsByProtocolIdsAdapter);
                    ReadProtocolsByPatientIdsDelegate = new CheckKeyDelegate(ReadProtocolsByPatientIdsAdapter);
                    ReadProtocolIdsByGroupIdsDelegate = new CheckKeyDelegate(ReadProtocolIdsByGroupIdsAdapter);
                    return;
                case SMART_EMC_APPLICATION_TYPE:
                    // Fills the same eleven slots with the SmartEmc handlers, then all eight
                    // user-id slots.
                    WriteRecordDelegate = new CheckKeyDelegate(WriteRecordSmartEmc);
                    WriteFileDelegate = new CheckKeyDelegate(WriteFileSmartEmc);
                    WriteFileAsFormaDataDelegate = new CheckKeyDelegate(WriteFileByFormDataSmartEmc);
                    FormalizeEMСRecordsDelegate = new CheckKeyDelegate(FormalizeEmcRecordSmartEmc);
                    FormalizeEMСRecordsByFileDelegate = new CheckKeyDelegate(FormalizeEmcRecordFromFileSmartEmc);
                    FormalizeEMСRecordsByFormDataDelegate = new CheckKeyDelegate(FormalizeEmcRecordFromFileByFormDataSmartEmc);
                    FormalizeRecordsDelegate = new CheckKeyDelegate(FormalizeRecordSmartEmc);
                    ReadRecordByDateDelegate = new CheckKeyDelegate(ReadRecordByDateSmartEmc);
                    ReadProtocolsByProtocolIdsDelegate = new CheckKeyDelegate(ReadProtocolsByProtocolIdsSmartEmc);
                    ReadProtocolsByPatientIdsDelegate = new CheckKeyDelegate(ReadProtocolsByPatientIdsSmartEmc);
                    ReadProtocolIdsByGroupIdsDelegate = new CheckKeyDelegate(ReadProtocolIdsByGroupIdsSmartEmc);
                    GetPatientsByAuthKeyDelegate = new CheckAuthKeyDelegate(GetPatientsByAuthKeySmartEmc);
                    GetProtocolsByPatientAuthKeyDelegate = new CheckAuthKeyDelegate(GetProtocolsByPatientAuthKeySmartEmc);
                    GetPatientsProtocolsByAuthorAuthKeyDelegate = new CheckAuthKeyDelegate(GetPatientsProtocolsByAuthorAuthKeySmartEmc);
                    GetCreationPatternByProtocolDelegate = new CheckAuthKeyDelegate(GetCreationPatternByProtocolSmartEmc);
                    GetCreationElementsDelegate = new CheckAuthKeyDelegate(GetCreationElementsSmartEmc);
                    FormalizeProtocolDelegate = new CheckAuthKeyDelegate(FormalizeProtocolSmartEmc);
                    WriteProtocolDelegate = new CheckAuthKeyDelegate(WriteProtocolSmartEmc);
                    ReplaceProtocolDelegate = new CheckAuthKeyDelegate(ReplaceProtocolSmartEmc);
                    return;
                default:
                    // Any other value, null included, aborts construction with a plain Exception
                    // whose message names the parameter.
                    throw new Exception("Не корректные данные для запуска! Параметр: EMC_ADAPTER_APPLICATION_TYPE");
            }
        }

        /// <summary>
        /// Each of these wrappers forwards to the delegate bound for the current profile; the
        /// result and Alert come back from CheckKeys unchanged.
        /// </summary>
        public bool CheckWriteRecord(string key, string authKey, out Alert alert)
            => WriteRecordDelegate(key, authKey, out alert);

        public bool CheckWriteFile(string key, string authKey, out Alert alert)
            => WriteFileDelegate(key, authKey, out alert);

        public bool CheckWriteFileAsFormaData(string key, string authKey, out Alert alert)
            => WriteFileAsFormaDataDelegate(key, authKey, out alert);

        public bool CheckFormalizeEMCRecords(string key, string authKey, out Alert alert)
            => FormalizeEMСRecordsDelegate(key, authKey, out alert);

        public bool CheckFormalizeEMCRecordsByFile(string key, string authKey, out Alert alert)
            => FormalizeEMСRecordsByFileDelegate(key, authKey, out alert);

        public bool CheckFormalizeEMCRecordsByFormData(string key, string authKey, out Alert alert)
            => FormalizeEMСRecordsByFormDataDelegate(key, authKey, out alert);

        public bool CheckFormalizeRecords(string key, string authKey, out Alert alert)
            => FormalizeRecordsDelegate(key, authKey, out alert);

        public bool CheckReadRecordByDate(string key, string authKey, out Alert alert)
            => ReadRecordByDateDelegate(key, authKey, out alert);

        public bool CheckReadProtocolsByProtocolIds(string key, string authKey, out Alert alert)
            => ReadProtocolsByProtocolIdsDelegate(key, authKey, out alert);

        public bool CheckReadProtocolsByPatientIds(string key, string authKey, out Alert alert)
            => ReadProtocolsByPatientIdsDelegate(key, authKey, out alert);

        public bool CheckReadProtocolIdsByGroupIds(string key, string authKey, out Alert alert)
            => ReadProtocolIdsByGroupIdsDelegate(key, authKey, out alert);

        /// <summary>
        /// These wrappers forward to CheckAuthKey-based handlers; userId is non-null only when the
        /// check succeeds and the service supplied an id.
        /// </summary>
        public bool CheckGetPatientsByAuthKey(string key, string authKey, out uint? userId, out Alert alert)
            => GetPatientsByAuthKeyDelegate(key, authKey, out userId, out alert);

        public bool CheckGetProtocolsByPatientAuthKey(string key, string authKey, out uint? userId, out Alert alert)
            => GetProtocolsByPatientAuthKeyDelegate(key, authKey, out userId, out alert);

        public bool CheckGetPatientsProtocolsByAuthorAuthKey(string key, string authKey, out uint? userId, out Alert alert)
            => GetPatientsProtocolsByAuthorAuthKeyDelegate(key, authKey, out userId, out alert);

        public bool CheckGetCreationPatternByProtocol(string key, string authKey, out uint? userId, out Alert alert)
            => GetCreationPatternByProtocolDelegate(key, authKey, out userId, out alert);

        public bool CheckGetCreationElements(string key, string authKey, out uint? userId, out Alert alert)
            => GetCreationElementsDelegate(key, authKey, out userId, out alert);

        public bool CheckFormalizeProtocol(string key, string authKey, out uint? userId, out Alert alert)
            => FormalizeProtocolDelegate(key, authKey, out userId, out alert);

        public bool CheckWriteProtocol(string key, string authKey, out uint? userId, out Alert alert)
            => WriteProtocolDelegate(key, authKey, out userId, out alert);

        public bool CheckReplaceProtocol(string key, string authKey, out uint? userId, out Alert alert)
            => ReplaceProtocolDelegate(key, authKey, out userId, out alert);

        /// <summary>
        /// Shared check for operations that need only a yes or no; the application and api ids come
        /// from the calling handler.
        /// </summary>
        private bool CheckKeys(uint application, uint api, string key, string authKey, out Alert alert)
        {
            // Assigned first because an out parameter must be set on every return path.
            alert = null;
            // Refuses only when both credentials are missing, and whitespace counts as missing:
            // key " " with authKey null returns Forbidden without calling the service.
            if (string.IsNullOrWhiteSpace(key) && string.IsNullOrWhiteSpace(authKey))
            {
                alert = Alert.GetForbidden("Запрещено.", true, 0);
                return false;
            }

            // When both are given the auth key wins and the key is dropped: key "k1" with authKey
            // "a1" sends Key = null, AuthKey = "a1". With only a key, AuthKey is sent exactly as
            // received.
            if (!string.IsNullOrWhiteSpace(authKey))
                key = null;

            // One billing call per check, carrying the profile's application id and the
            // operation's api id; its result is used directly below.
            var response = _umkbApiInterface.Billing.CheckRightsAndGetFunc(new RequestCheckRightsAndGetFunc
            {
                Key = key,
                AuthKey = authKey,
                Application = application,
                Api = api,
                IsSkipFuncs = true
            });

            // A missing response or a missing Alert becomes an internal-error Alert rather than a
            // denial, so callers can tell a failed service call from refused rights.
            if (response == null || response.Alert == null)
            {
                alert = Alert.GetInternalError("Внутренняя ошибка сервера, которая не входит в рамки остальных ошибок класса.", "Internal Server Error", true, 0);
                return false;
            }

            // The service's own Alert is returned on both outcomes. Success needs code "200" and
            // level "success" together, so a "200" carrying any other level still fails.
            alert = response.Alert;
            if (alert.Code != "200" || alert.Level != "success")
                return false;

            return true;
        }

        /// <summary>
        /// Same credential handling and request as CheckKeys, but it calls
        /// CheckRightsAndGetFuncUserId and on success also reports the user id from the response.
        /// </summary>
        private bool CheckAuthKey(uint application, uint api, string key, string authKey, out uint? userId, out Alert alert)
        {
            // Both outs start null, so every failing path returns a null userId.
            userId = null;
            alert = null;
            if (string.IsNullOrWhiteSpace(key) && string.IsNullOrWhiteSpace(authKey))
            {
                alert = Alert.GetForbidden("Запрещено.", true, 0);
                return false;
            }

            if (!string.IsNullOrWhiteSpace(authKey))
                key = null;

            var response = _umkbApiInterface.Billing.CheckRightsAndGetFuncUserId(new RequestCheckRightsAndGetFunc
            {
                Key = key,
                AuthKey = authKey,
                Application = application,
                Api = api,
                IsSkipFuncs = true
            });

            if (response == null || response.Alert == null)
            {
                alert = Alert.GetInternalError("Внутренняя ошибка сервера, которая не входит в рамки остальных ошибок класса.", "Internal Server Error", true, 0);
                return false;
            }

            alert = response.Alert;
            if (alert.Code != "200" || alert.Level != "success")
                return false;

            // Result is read only after the Alert has passed, so failed checks never touch it.
            userId = response.Result.UserId;
            return true;
        }

        /// <summary>
        /// Adapter handlers each pin EMC_ADAPTER_APPLICATION and one api id, which lets them match
        /// the CheckKeyDelegate signature without extra arguments.
        /// </summary>
        private bool WriteRecordAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, WRITE_RECORD_ADAPTER, key, authKey, out alert);

        private bool WriteFileAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, WRITE_FILE_ADAPTER, key, authKey, out alert);

        private bool WriteFileByFormDataAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, WRITE_FILE_BY_FORMDATA_ADAPTER, key, authKey, out alert);

        private bool FormalizeEmcRecordAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, FORMALIZE_EMC_RECORD_ADAPTER, key, authKey, out alert);

        private bool FormalizeEmcRecordFromFileAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, FORMALIZE_EMC_RECORD_FROM_FILE_ADAPTER, key, authKey, out alert);

        private bool FormalizeEmcRecordFromFileByFormDataAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, FORMALIZE_EMC_RECORD_FROM_FILE_BY_FORMDATA_ADAPTER, key, authKey, out alert);

        private bool FormalizeRecordAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, FORMALIZE_RECORD_ADAPTER, key, authKey, out alert);

        private bool ReadRecordByDateAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, READ_RECORD_BY_DATE_ADAPTER, key, authKey, out alert);

        private bool ReadProtocolsByProtocolIdsAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, READ_PROTOCOLS_BY_PROTOCOL_IDS_ADAPTER, key, authKey, out alert);

        private bool ReadProtocolsByPatientIdsAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, READ_PROTOCOLS_BY_PATIENT_IDS_ADAPTER, key, authKey, out alert);

        private bool ReadProtocolIdsByGroupIdsAdapter(string key, string authKey, out Alert alert)
            => CheckKeys(EMC_ADAPTER_APPLICATION, READ_PROTOCOL_IDS_BY_GROUP_IDS_ADAPTER, key, authKey, out alert);

        /// <summary>
        /// SmartEMC counterparts of the adapter handlers: the same eleven operations with
        /// SMART_EMC_APPLICATION and their own api ids.
        /// </summary>
        private bool WriteRecordSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, WRITE_RECORD_SMARTEMC, key, authKey, out alert);

        private bool WriteFileSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, WRITE_FILE_SMARTEMC, key, authKey, out alert);

        private bool WriteFileByFormDataSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, WRITE_FILE_BY_FORMDATA_SMARTEMC, key, authKey, out alert);

        private bool FormalizeEmcRecordSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, FORMALIZE_EMC_RECORD_SMARTEMC, key, authKey, out alert);

        private bool FormalizeEmcRecordFromFileSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, FORMALIZE_EMC_RECORD_FROM_FILE_SMARTEMC, key, authKey, out alert);

        private bool FormalizeEmcRecordFromFileByFormDataSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, FORMALIZE_EMC_RECORD_FROM_FILE_BY_FORMDATA_SMARTEMC, key, authKey, out alert);

        private bool FormalizeRecordSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, FORMALIZE_RECORD_SMARTEMC, key, authKey, out alert);

        private bool ReadRecordByDateSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, READ_RECORD_BY_DATE_SMARTEMC, key, authKey, out alert);

        private bool ReadProtocolsByProtocolIdsSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, READ_PROTOCOLS_BY_PROTOCOL_IDS_SMARTEMC, key, authKey, out alert);

        private bool ReadProtocolsByPatientIdsSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, READ_PROTOCOLS_BY_PATIENT_IDS_SMARTEMC, key, authKey, out alert);

        private bool ReadProtocolIdsByGroupIdsSmartEmc(string key, string authKey, out Alert alert)
            => CheckKeys(SMART_EMC_APPLICATION, READ_PROTOCOL_IDS_BY_GROUP_IDS_SMARTEMC, key, authKey, out alert);

        /// <summary>
        /// SmartEMC-only handlers; they go through CheckAuthKey and pass back the user id tied to
        /// the accepted credentials.
        /// </summary>
        private bool GetPatientsByAuthKeySmartEmc(string key, string authKey, out uint? userId, out Alert alert)
            => CheckAuthKey(SMART_EMC_APPLICATION, GET_PATIENTS_BY_AUTHKEY_SMARTEMC, key, authKey, out userId, out alert);

        private bool GetProtocolsByPatientAuthKeySmartEmc(string key, string authKey, out uint? userId, out Alert alert)
            => CheckAuthKey(SMART_EMC_APPLICATION, GET_PROTOCOLS_BY_PATIENT_AUTHKEY_SMARTEMC, key, authKey, out userId, out alert);

        private bool GetPatientsProtocolsByAuthorAuthKeySmartEmc(string key, string authKey, out uint? userId, out Alert alert)
            => CheckAuthKey(SMART_EMC_APPLICATION, GET_PATIENTS_PROTOCOLS_BY_AUTHOR_AUTHKEY_SMARTEMC, key, authKey, out userId, out alert);

        private bool GetCreationPatternByProtocolSmartEmc(string key, string authKey, out uint? userId, out Alert alert)
            => CheckAuthKey(SMART_EMC_APPLICATION, GET_CREATION_PATTERN_BY_PROTOCOL_SMARTEMC, key, authKey, out userId, out alert);

        private bool GetCreationElementsSmartEmc(string key, string authKey, out uint? userId, out Alert alert)
            => CheckAuthKey(SMART_EMC_APPLICATION, GET_CREATION_ELEMENTS_SMARTEMC, key, authKey, out userId, out alert);

        private bool FormalizeProtocolSmartEmc(string key, string authKey, out uint? userId, out Alert alert)
            => CheckAuthKey(SMART_EMC_APPLICATION, FORMALIZE_PROTOCOL_SMARTEMC, key, authKey, out userId, out alert);

        private bool WriteProtocolSmartEmc(string key, string authKey, out uint? userId, out Alert alert)
            => CheckAuthKey(SMART_EMC_APPLICATION, WRITE_PROTOCOL_SMARTEMC, key, authKey, out userId, out alert);

        private bool ReplaceProtocolSmartEmc(string key, string authKey, out uint? userId, out Alert alert)
            => CheckAuthKey(SMART_EMC_APPLICATION, REPLACE_PROTOCOL_SMARTEMC, key, authKey, out userId, out alert);
    }
}
