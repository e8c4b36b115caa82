using System;

namespace EMCAdapter.Api.Exceptions
{
    /// <summary>
    /// A public id is missing or is not a number of the expected size.
    /// </summary>
    public class PublicIdFormatException : Exception
    {
        public PublicIdFormatException(string publicId)
            : base($"Public id [{publicId}] has a wrong format.")
        {
        }
    }
}
