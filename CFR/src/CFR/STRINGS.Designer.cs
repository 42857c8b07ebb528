namespace CFR
{
    internal static class STRINGS
    {
        private static string ActionTypeName = "ActionTypeName";
        private static string UserName = "UserName";
        private static string ActionName = "ActionName";
        private static string ApplicationName = "ApplicationName";
    }
}
