/*
 * Contract for items read with an extra magic value alongside the reader.
 */
using LazyIO;

namespace HaloMap
{
    public interface IMagicReadWrite
    {
        void Read(EndianReader br, int magic);
    }
}
