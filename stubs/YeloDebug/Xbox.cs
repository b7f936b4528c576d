// Plain stand-in for the development console (a device): it sends nothing, it prints what it
// would have written to the console's memory.
using System;

namespace YeloDebug
{
    public class Xbox
    {
        /// <summary>
        /// Writes one line per call: the address and the bytes in hex.
        /// </summary>
        public void Setmem(uint address, byte[] data)
        {
            Console.WriteLine("Setmem 0x{0:X8} {1}", address, BitConverter.ToString(data).Replace("-", ""));
        }
    }
}
