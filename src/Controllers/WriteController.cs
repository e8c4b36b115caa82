/*
 * Exposes record writing as POST endpoints at api/Write/{action}, taking a record as JSON, a file
 * request as JSON, or form data, each passed to the base class member it hides with new. The base
 * class gets the transferrer, whose TryWriteRecord stores a record as a protocol, and
 * EFDTSLUtility for file text.
 */
using EMCAdapter.Api.Authorization;
using EMCAdapter.Api.Integration.Models.Request.Write;
using EMCAdapter.Api.Integration.Models.Response.Write;
using EMCAdapter.Api.Methods;
using EMCAdapter.Base.Interfaces;
using EMCAdapter.Core.Common;
using EMCAdapter.Core.Methods;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace EMCAdapter.Api.Controllers
{
    [Route("api/[controller]/[action]")]
    public class WriteController : WriteBaseController
    {
        public WriteController(ILogger<WriteController> logger, ITransferrer transferrer, EFDTSLUtility EFDTSLUtility, RequestManager requestManager, CheckKeysApi checkKeysApi)
            : base(logger, transferrer, EFDTSLUtility, requestManager, checkKeysApi)
        {
        }

        [HttpPost]
        public new ResponseWriteRecord WriteRecord([FromBody] RequestWriterRecord request) => base.WriteRecord(request);

        [HttpPost]
        public new ResponseWriteRecord WriteFile([FromBody] RequestWriteFile request) => base.WriteFile(request);

        [HttpPost]
        public new ResponseWriteRecord WriteFileAsFormData() => base.WriteFileAsFormData();
    }
}
