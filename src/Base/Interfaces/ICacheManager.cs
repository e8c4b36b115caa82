using System.Collections.Generic;

namespace EMCAdapter.Base.Interfaces
{
    /// <summary>
    /// Holds the container of known record element names and their ids.
    /// </summary>
    public interface ICacheManager
    {
        IReadOnlyDictionary<string, int> Container { get; }

        /// <summary>
        /// Builds a new container and swaps it in; on failure the old one stays and the error is
        /// given back.
        /// </summary>
        bool TryCreateNewContainer(out string error);
    }
}
