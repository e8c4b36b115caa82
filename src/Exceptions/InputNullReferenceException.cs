using System;

namespace EMCAdapter.Api.Exceptions
{
    /// <summary>
    /// A node or a member of the input that must be present is null.
    /// </summary>
    public class InputNullReferenceException : Exception
    {
        public InputNullReferenceException(Type type)
            : base($"Input of type {type.FullName} is null.")
        {
        }

        public InputNullReferenceException(string name, Type type)
            : base($"Input {name} of type {type.FullName} is null.")
        {
        }
    }
}
