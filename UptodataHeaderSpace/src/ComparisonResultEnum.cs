/*
 * Result of comparing one version with another: older, same or newer.
 */
namespace UptodataHeaderSpace
{
    public enum ComparisonResultEnum { Older, Same, Newer }
}
