/*
 * Rebuilds the cache on request: a null request is a bad request, and otherwise
 * ICacheManager.TryCreateNewContainer is called. On failure its error text is written to the log
 * only, and the caller gets a generic bad-request alert. On success the caller gets an OK alert.
 */
using EMCAdapter.Api.Integration.Models.Request.Read;
using EMCAdapter.Api.Integration.Models.Response.Read;
using EMCAdapter.Base.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using UMKBCoreAPI.Models.Api.Responses;
using static UMKBCoreAPI.Models.Api.Responses.Alert;

namespace EMCAdapter.Api.Methods
{
    public class TechnicalBaseController : ControllerBase
    {
        private readonly ICacheManager _cacheManager;
        private readonly ILogger _logger;

        public TechnicalBaseController(ILogger logger, ICacheManager cacheManager)
        {
            _logger = logger;
            _cacheManager = cacheManager;
        }

        protected ResponseUpdateCache UpdateCache(RequestUpdateCache request)
        {
            if (request == null)
            {
                return new ResponseUpdateCache
                {
                    Alert = GetBadRequest()
                };
            }

            if (!_cacheManager.TryCreateNewContainer(out string error))
            {
                _logger.LogError(error);

                return new ResponseUpdateCache
                {
                    Alert = GetBadRequest()
                };
            }

            return new ResponseUpdateCache
            {
                Alert = GetOk("Кеш успешно собран!")
            };
        }
    }
}
