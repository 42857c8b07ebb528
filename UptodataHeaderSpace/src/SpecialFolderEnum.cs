namespace UptodataHeaderSpace
{
    /// <summary>
    /// Defines the Enumeration for Special Folders in .NET
    /// </summary>
    public enum SpecialFolderEnum
    {
        //
        // Summary:
        //     Windows Desktop
        Desktop = 0,
        /// <summary>
        /// Application has no special folder of its own in the platform list.
        /// </summary>
        Application = 1,
        //
        // Summary:
        //     <user name>\Start Menu\Programs
        Programs = 2,
        //
        // Summary:
        //     My Documents
        MyDocuments = 5,
        //
        // Summary:
        //     <user name>\Favorites
        Favorites = 6,
        //
        // Summary:
        //     <user name>\Start Menu\Programs\Startup
        Startup = 7,
        //
        // Summary:
        //     <user name>\Recent
        Recent = 8,
        //
        // Summary:
        //     <user name>\SendTo
        SendTo = 9,
        //
        // Summary:
        //     <user name>\Start Menu
        StartMenu = 11,
        //
        // Summary:
        //     My Music
        MyMusic = 13,
        //
        // Summary:
        //     <user name>\Desktop
        DesktopDirectory = 16,
        //
        // Summary:
        //     My Computer
        MyComputer = 17,
        //
        // Summary:
        //     <user name>\Templates
        Templates = 21,
        //
        // Summary:
        //     Application Data
        ApplicationData = 26,
        //
        // Summary:
        //     <user name>\Local Settings\Application Data
        LocalApplicationData = 28,
        //
        // Summary:
        //     <user name>\Local Settings\Temporary Internet Files\Content.IE5
        InternetCache = 32,
        //
        // Summary:
        //     <user name>\Cookies
        Cookies = 33,
        //
        // Summary:
        //     <user name>\Local Settings\History
        History = 34,
        //
        // Summary:
        //     All User's Application Data
        CommonApplicationData = 35,
        //
        // Summary:
        //     \Windows\System
        System = 37,
        //
        // Summary:
        //     Program Files
        ProgramFiles = 38,
        //
        // Summary:
        //     My Pictures
        MyPictures = 39,
        //
        // Summary:
        //     <CommonFiles>
        CommonProgramFiles = 43,
    }
}
