/*
 * Names the operations that an update command can request.
 */
namespace UptodataHeaderSpace
{
    public enum CommandEnum { Download, AutoDownload, Upload, DownloadComponents, GetFiles }
}
