// Stand-in for the logging library's interfaces; the service logs through ASP.NET Core's ILogger.
namespace SM.NLogger.Interfaces
{
    public interface IService
    {
    }

    public interface IConfigNLogger
    {
    }
}
