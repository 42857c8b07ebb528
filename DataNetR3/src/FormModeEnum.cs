namespace DataNetR3
{
    /// <summary>
    /// Modo de funcionanamiento del Forma, si es E-Mail, SMS o Contactos
    /// </summary>
    public enum FormModeEnum : byte
    {
        /// <summary>
        /// E-Mail
        /// </summary>
        EMail = 0,
        /// <summary>
        /// SMS
        /// </summary>
        SMS = 1,
        /// <summary>
        /// Contactos
        /// </summary>
        Contacts = 2,
        /// <summary>
        /// E-Mail, under the name the form reads it
        /// </summary>
        Both = EMail
    }
}
