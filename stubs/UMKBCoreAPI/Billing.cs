// Stand-in for the billing service behind the knowledge-base server. It answers unpaid for every
// credential; only a test's own call to Grant makes one paid. Nothing in the service calls Grant.
using System.Collections.Concurrent;
using UMKBCoreAPI.Models.Api.Requests.Billing;
using UMKBCoreAPI.Models.Api.Responses;
using UMKBCoreAPI.Models.Api.Responses.Billing;

namespace UMKBCoreAPI.Api
{
    public class Billing
    {
        private readonly ConcurrentDictionary<string, uint> _paid = new ConcurrentDictionary<string, uint>();

        public void Grant(string credential, uint userId)
            => _paid[credential] = userId;

        public ResponseCheckRightsAndGetFunc CheckRightsAndGetFunc(RequestCheckRightsAndGetFunc request)
            => CheckRightsAndGetFuncUserId(request);

        public ResponseCheckRightsAndGetFunc CheckRightsAndGetFuncUserId(RequestCheckRightsAndGetFunc request)
        {
            var credential = request.AuthKey ?? request.Key;
            if (credential == null || !_paid.TryGetValue(credential, out var userId))
                return new ResponseCheckRightsAndGetFunc { Alert = Alert.GetForbidden("Нет оплаченного доступа") };

            return new ResponseCheckRightsAndGetFunc
            {
                Alert = Alert.GetOk(),
                Result = new ResultCheckRightsAndGetFunc { UserId = userId }
            };
        }
    }
}

namespace UMKBCoreAPI.Models.Api.Requests.Billing
{
    public class RequestCheckRightsAndGetFunc
    {
        public string Key { get; set; }

        public string AuthKey { get; set; }

        public uint Application { get; set; }

        public uint Api { get; set; }

        public bool IsSkipFuncs { get; set; }
    }
}

namespace UMKBCoreAPI.Models.Api.Responses.Billing
{
    public class ResponseCheckRightsAndGetFunc
    {
        public Alert Alert { get; set; }

        public ResultCheckRightsAndGetFunc Result { get; set; }
    }

    public class ResultCheckRightsAndGetFunc
    {
        public uint UserId { get; set; }
    }
}
