using IxtaVex.Defintions;

namespace DorbeRio.OpCodes
{
    /// <summary>The opcode that sizes a logger's memory (EC8xx.SetMemorySize).</summary>
    public interface ISetMemorySize
    {
        MemorySizeEnum MemorySize { get; set; }
        bool MemorySizeBit { get; }
    }
}
