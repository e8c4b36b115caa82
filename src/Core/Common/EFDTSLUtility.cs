using System;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.Http;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Core.Common
{
    /// <summary>
    /// Turns an uploaded record file into record text. Plain-text files are read as UTF-8; other
    /// file types are not supported.
    /// </summary>
    public class EFDTSLUtility
    {
        public bool TryGetText(IFormFile formFile, out string text, out Alert alert)
        {
            text = null;
            if (!string.Equals(Path.GetExtension(formFile.FileName), ".txt", StringComparison.OrdinalIgnoreCase))
            {
                alert = Alert.GetBadRequest($"Не поддерживаемый тип файла [{formFile.FileName}]!");
                return false;
            }

            using (var reader = new StreamReader(formFile.OpenReadStream(), Encoding.UTF8))
                text = reader.ReadToEnd();

            alert = null;
            return true;
        }
    }
}
