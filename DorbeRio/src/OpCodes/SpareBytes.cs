/*
 * Inclusive byte range; Size counts both ends, so start 4 and end 7 give 4.
 */
using System;

namespace DorbeRio.OpCodes
{
    [Serializable]
    class SpareBytes
    {
        public int Size { get { return end - start + 1; } }

        private int start, end;

        public SpareBytes(int start, int end)
        {
            this.start = start;
            this.end = end;
        }
    }
}
