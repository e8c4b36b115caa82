namespace EMCAdapter.Api.Integration.Models.Request.Read
{
    /// <summary>
    /// Carries nothing; its presence alone asks for the rebuild.
    /// </summary>
    public class RequestUpdateCache
    {
    }
}
