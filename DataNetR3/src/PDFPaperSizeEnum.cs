namespace DataNetR3
{
    /// <summary>
    /// Paper size of a PDF report profile. PaperA4 is the same value as A4: the report engine
    /// reads it under that name.
    /// </summary>
    public enum PDFPaperSizeEnum : byte
    {
        A4 = 0,
        Letter = 1,
        PaperA4 = A4
    }
}
