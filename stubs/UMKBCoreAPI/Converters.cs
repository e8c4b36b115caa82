// Stand-in for the knowledge-base client library's id converters: a long id holds the lib in its
// high 32 bits and the id in its low 32 bits.
namespace UMKBCoreAPI.Common
{
    public static class Converters
    {
        public static ulong GetLongID(ushort lib, uint id)
            => ((ulong)lib << 32) | id;

        public static void GetPairID(ulong longId, out ushort lib, out uint id)
        {
            lib = (ushort)(longId >> 32);
            id = GetID(longId);
        }

        public static uint GetID(ulong longId)
            => (uint)(longId & uint.MaxValue);
    }
}
