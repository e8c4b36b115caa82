namespace EMCAdapter.Core.Methods
{
    /// <summary>
    /// Handed to the record controllers and on to the file helpers; it holds no state of its own.
    /// </summary>
    public class RequestManager
    {
    }
}
