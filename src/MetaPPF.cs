using System.Collections.Generic;
using LazyIO;

namespace HaloMap
{
    /// <summary>
    /// Runs of bytes where the modified stream differs from the original, each keyed by its offset
    /// from the stream start. Both streams are rewound first. The length comes from the original,
    /// so the modified stream must be at least as long.
    /// </summary>
    public class MetaPPF : List<Change>
    {
        public MetaPPF(EndianReader original, EndianReader modified)
        {
            int i = 0;
            List<byte> run = new List<byte>();

            int length = (int)original.BaseStream.Length;
            original.BaseStream.Position = 0;
            modified.BaseStream.Position = 0;

            while (i < length)
            {
                byte originalByte = original.ReadByte();
                byte modifiedByte = modified.ReadByte();
                if (originalByte != modifiedByte)
                {
                    // A run starts at the first differing byte and collects the modified bytes
                    // until a pair matches again or the last byte has been taken.
                    int offset = i;

                    do
                    {
                        run.Add(modifiedByte);
                        if (++i == length)
                            break;
                        originalByte = original.ReadByte();
                        modifiedByte = modified.ReadByte();

                    } while (originalByte != modifiedByte);

                    Add(new Change(offset, run.ToArray()));

                    run.Clear();
                }

                i++;
            }
        }

        /// <summary>
        /// Each change is written to console memory at rawOffset + change.Offset. For example, a
        /// rawOffset of 0x1000 and a change at offset 0x10 writes at 0x1010.
        /// </summary>
        public void SyncChanges(int rawOffset, YeloDebug.Xbox xbox)
        {
            uint mem = (uint)rawOffset;
            foreach (Change change in this)
                xbox.Setmem((uint)(mem + change.Offset), change.Data);
        }
    }

    public class Change
    {
        public int Offset { get; private set; }

        public byte[] Data { get; private set; }

        public Change(int offset, byte[] data)
        {
            Offset = offset;
            // Stores the array reference it is given, so later changes to that array show through
            // Data.
            Data = data;
        }
    }
}
