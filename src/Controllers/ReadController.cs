/*
 * Exposes record and protocol reads as synchronous POST endpoints at api/Read/{action}, by day, by
 * protocol ids, by patient ids and by group ids. Each action takes a JSON body and passes it
 * unchanged to the base class member it hides with new. The base class receives the ITransferrer,
 * RequestManager and CheckKeysApi through the constructor.
 */
using EMCAdapter.Api.Authorization;
using EMCAdapter.Api.Integration.Models.Request.Read;
using EMCAdapter.Api.Integration.Models.Response.Read;
using EMCAdapter.Api.Methods;
using EMCAdapter.Base.Interfaces;
using EMCAdapter.Core.Methods;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace EMCAdapter.Api.Controllers
{
    [Route("api/[controller]/[action]")]
    public class ReadController : ReadBaseController
    {
        public ReadController(ILogger<ReadController> logger, ITransferrer transferrer, RequestManager requestManager, CheckKeysApi checkKeysApi)
            : base(logger, transferrer, requestManager, checkKeysApi)
        {
        }

        [HttpPost]
        public new ResponseReadRecordsByDate ReadRecordByDate([FromBody] RequestReadRecordByDate request) => base.ReadRecordByDate(request);

        [HttpPost]
        public new ResponseReadProtocolsByProtocolIds ReadProtocolsByProtocolIds([FromBody] RequestReadProtocolsByProtocolIds request) => base.ReadProtocolsByProtocolIds(request);

        [HttpPost]
        public new ResponseReadProtocolsByPatientIds ReadProtocolsByPatientIds([FromBody] RequestReadProtocolsByPatientIds request) => base.ReadProtocolsByPatientIds(request);

        [HttpPost]
        public new ResponseGetProtocolIdsByGroupIds GetProtocolIdsByGroupIds([FromBody] RequestGetProtocolIdsByGroupIds request) => base.GetProtocolIdsByGroupIds(request);
    }
}
