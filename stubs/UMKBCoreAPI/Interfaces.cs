// Stand-in for the knowledge-base client library's interfaces.
namespace UMKBCoreAPI.Interfaces
{
    public interface IUmkbApiInterface
    {
        UMKBCoreAPI.Api.Billing Billing { get; }
    }

    public interface IResponseBase
    {
        UMKBCoreAPI.Models.Api.Responses.Alert Alert { get; set; }
    }
}

namespace UMKBCoreAPI.DI.Iterfaces
{
    /// <summary>
    /// Marks the configuration that the knowledge-base client is built from.
    /// </summary>
    public interface IConfigUmkbCoreApi
    {
    }
}
