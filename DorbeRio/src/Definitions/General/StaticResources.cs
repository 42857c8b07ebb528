/*
 * Builds a single shared WinForms image list of result icons, filled once by the static
 * constructor before the class is first used.
 */
using System.Windows.Forms;
using DorbeRio.Properties;

namespace DorbeRio.Definitions.General
{
    public static class StaticResources
    {
        public static readonly ImageList ResultImageList;

        static StaticResources()
        {
            ResultImageList = new ImageList();
            // The order of adding sets each icon's index: Error is 0, OK is 1, Timeout is 2.
            ResultImageList.Images.Add(Resources.Error);
            ResultImageList.Images.Add(Resources.OK);
            ResultImageList.Images.Add(Resources.Timeout);
        }
    }
}
