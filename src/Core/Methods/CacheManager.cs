/*
 * Loads element names and ids from a JSON file into one map that formalization reads; a reload
 * builds a whole new map and swaps the reference, so readers see the old map or the new one, never
 * a half-built one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using EMCAdapter.Base.Interfaces;

namespace EMCAdapter.Core.Methods
{
    /// <inheritdoc cref="ICacheManager"/>
    public class CacheManager : ICacheManager
    {
        private static readonly string ElementsPath = Path.Combine(AppContext.BaseDirectory, "Cache", "EMCElements.json");

        /// <summary>
        /// Starts empty, so formalizing before the first successful load finds no known elements;
        /// volatile makes a swap visible to other threads.
        /// </summary>
        private volatile IReadOnlyDictionary<string, int> _container = new Dictionary<string, int>();

        /// <inheritdoc />
        public IReadOnlyDictionary<string, int> Container => _container;

        /// <summary>
        /// Reads the element file, a JSON object of names and ids, into a case-insensitive map.
        /// </summary>
        public bool TryCreateNewContainer(out string error)
        {
            try
            {
                var elements = JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(ElementsPath));
                if (elements == null)
                {
                    error = $"Файл элементов {ElementsPath} пуст!";
                    return false;
                }

                // Names differing only in case, such as Pulse and pulse, make this copy throw,
                // which the catch turns into false while the old map stays in place.
                _container = new Dictionary<string, int>(elements, StringComparer.OrdinalIgnoreCase);
                error = null;
                return true;
            }
            catch (Exception exception)
            {
                error = $"Не удалось прочитать файл элементов {ElementsPath}: {exception.Message}";
                return false;
            }
        }
    }
}
