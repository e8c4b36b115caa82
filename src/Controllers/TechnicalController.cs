/*
 * Exposes one POST endpoint, api/Technical/UpdateCache, that passes its request to the base class,
 * which is given the cache manager whose TryCreateNewContainer swaps in a freshly loaded map of
 * element names.
 */
using EMCAdapter.Api.Integration.Models.Request.Read;
using EMCAdapter.Api.Integration.Models.Response.Read;
using EMCAdapter.Api.Methods;
using EMCAdapter.Base.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace EMCAdapter.Api.Controllers
{
    [Route("api/[controller]/[action]")]
    public class TechnicalController : TechnicalBaseController
    {
        public TechnicalController(ILogger<TechnicalController> logger, ICacheManager cacheManager)
            : base(logger, cacheManager)
        {
        }

        [HttpPost]
        public new ResponseUpdateCache UpdateCache([FromBody] RequestUpdateCache request) => base.UpdateCache(request);
    }
}
