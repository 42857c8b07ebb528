namespace UptodataHeaderSpace
{
    /// <summary>
    /// Defines the enumeration type FileFieldEnum
    /// </summary>
    public enum FileFieldEnum { Name, GUID, FullName, RootDestination, RelativePath, IsFile, kbSize, Count }
}
