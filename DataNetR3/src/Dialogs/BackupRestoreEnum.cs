/*
 * Backup and restore directions, with default values 0 and 1.
 */
namespace DataNetR3.Dialogs
{
    public enum BackupRestoreEnum { Backup, Restore };
}
