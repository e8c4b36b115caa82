/*
 * Exposes formalization as POST endpoints at api/Utility/{action}, taking a record as JSON, a file
 * request as JSON, or form data, and each action passes its input to the base class member it
 * hides with new. The base class receives EFDTSLUtility, which reads only .txt uploads as UTF-8
 * text, together with the transferrer, RequestManager and CheckKeysApi.
 */
using EMCAdapter.Api.Authorization;
using EMCAdapter.Api.Integration.Models.Request.Utility;
using EMCAdapter.Api.Integration.Models.Request.Write;
using EMCAdapter.Api.Integration.Models.Response.Utility;
using EMCAdapter.Api.Methods;
using EMCAdapter.Base.Interfaces;
using EMCAdapter.Core.Common;
using EMCAdapter.Core.Methods;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace EMCAdapter.Api.Controllers
{
    [Route("api/[controller]/[action]")]
    public class UtilityController : UtilityBaseController
    {
        public UtilityController(ILogger<UtilityController> logger, ITransferrer transferrer, EFDTSLUtility EFDTSLUtility, RequestManager requestManager, CheckKeysApi checkKeysApi)
            : base(logger, transferrer, EFDTSLUtility, requestManager, checkKeysApi)
        {
        }

        [HttpPost]
        public new ResponseEMCRecords FormalizeEMCRecords([FromBody] RequestWriterRecord request) => base.FormalizeEMCRecords(request);

        [HttpPost]
        public new ResponseEMCRecords FormalizeEMCRecordsByFile([FromBody] RequestWriteFile request) => base.FormalizeEMCRecordsByFile(request);

        /// <summary>
        /// Unlike the other actions, this one binds no request body.
        /// </summary>
        [HttpPost]
        public new ResponseEMCRecords FormalizeEMCRecordsByFileAsFormData() => base.FormalizeEMCRecordsByFileAsFormData();

        [HttpPost]
        public new ResponseFormalizeRecord FormalizeRecord([FromBody] RequestFormalizeRecord request) => base.FormalizeRecord(request);
    }
}
