// Stand-in for the knowledge-base server's web client. It keeps the URL only and opens no
// connection; its billing answers from memory (see Billing).
using UMKBCoreAPI.Interfaces;

namespace UMKBCoreAPI.Api
{
    public class UmkbApiWeb : IUmkbApiInterface
    {
        public UmkbApiWeb(string url)
        {
            Url = url;
        }

        public string Url { get; }

        public Billing Billing { get; } = new Billing();
    }
}
