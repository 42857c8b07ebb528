/*
 * Outcomes of an update check, and image indexes for tree icons.
 */
namespace UptodataHeaderSpace
{
    public enum UpdateReturnValueEnum { Error, Updates, NoUpdates }
    public enum ImageIndexEnum { Component, Installed, Core, Error, Disabled, Client }
}
