/*
 * Describes, for each device capability value, whether its menu entry is visible, enabled and
 * checked, plus an optional replacement label. DeviceCapabilityList collects these records through
 * Add overloads and looks one up by enum value. SetCapabilities applies them to a menu tree by
 * matching each item's Tag string against the capability's enum name and recursing into sub-items
 * of matched items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IxtaVex.Devices
{
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class DeviceCapability
    {
        public DeviceCapabilitiesEnum Capability { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public bool Checked { get; set; }

        public DeviceCapability(DeviceCapabilitiesEnum Capability, bool Visible, bool Enabled, bool Checked, string Text)
        {
            this.Capability = Capability;
            this.Visible = Visible;
            this.Enabled = Enabled;
            this.Checked = Checked;
            this.Text = Text;
        }

        /// <summary>
        /// The shorter constructors chain down to the full one, defaulting Checked to false and
        /// Text to empty.
        /// </summary>
        public DeviceCapability(DeviceCapabilitiesEnum Capability, bool Visible, bool Enabled, string Text)
            :this(Capability,Visible,Enabled,false,Text)
        {
        }

        public DeviceCapability(DeviceCapabilitiesEnum Capability, bool Visible, bool Enabled)
            : this(Capability, Visible, Enabled,"")
        {
        }

        public DeviceCapability(DeviceCapabilitiesEnum Capability, bool Visible, bool Enabled,bool Checked)
            : this(Capability, Visible, Enabled,Checked, "")
        {
        }

        /// <summary>
        /// A capability given alone is visible, enabled and unchecked, with no replacement label.
        /// </summary>
        public DeviceCapability(DeviceCapabilitiesEnum Capability)
            : this(Capability, true, true,"")
        {
        }
    }

    [System.ComponentModel.BrowsableAttribute(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class DeviceCapabilityList : List<DeviceCapability>
    {

        public void Add(DeviceCapabilitiesEnum capability)
        {
            this.Add(new DeviceCapability(capability));
        }
        public void Add(DeviceCapabilitiesEnum capability,bool Visible,bool Enabled,string Text)
        {
            this.Add(new DeviceCapability(capability,Visible,Enabled,Text));
        }
        public void Add(DeviceCapabilitiesEnum capability, bool Visible, bool Enabled, bool Checked, string Text)
        {
            this.Add(new DeviceCapability(capability, Visible, Enabled, Checked, Text));
        }
        public void Add(DeviceCapabilitiesEnum capability, bool Visible, bool Enabled)
        {
            this.Add(new DeviceCapability(capability, Visible, Enabled));
        }
        public void Add(DeviceCapabilitiesEnum capability, bool Visible, bool Enabled,bool Checked)
        {
            this.Add(new DeviceCapability(capability, Visible, Enabled,Checked));
        }
        /// <summary>
        /// Removes every entry with this capability, duplicates included, and does nothing if none
        /// is present.
        /// </summary>
        public void Remove(DeviceCapabilitiesEnum capability)
        {
            this.RemoveAll(x => x.Capability == capability);
        }
        /// <summary>
        /// An item without a Tag is left untouched along with its sub-items; the first entry whose
        /// enum name equals the Tag's string wins, and an empty Text keeps the item's current
        /// label.
        /// </summary>
        public void SetCapabilities(ToolStripMenuItem MenuItem)
        {
            if (MenuItem.Tag == null)
            {
                return;
            }
            string Tag;
            foreach (DeviceCapability deviceCapa in this)
            {
                Tag = deviceCapa.Capability.ToString();
                if ((MenuItem.Tag.ToString() == Tag))
                {
                    MenuItem.Enabled = deviceCapa.Enabled;
                    MenuItem.Visible = deviceCapa.Visible;
                    MenuItem.Checked = deviceCapa.Checked;
                    if (deviceCapa.Text != string.Empty)
                    {
                        MenuItem.Text = deviceCapa.Text;
                    }
                    //foreach submenu
                    if (MenuItem.HasDropDownItems)
                    {
                        // OfType skips separators and other non-menu-item entries; sub-items are
                        // only visited when the parent matched, so the children of a hidden parent
                        // keep their state.
                        foreach (ToolStripMenuItem subMenuItem in MenuItem.DropDownItems.OfType<ToolStripMenuItem>())
                        {
                            SetCapabilities(subMenuItem);
                        }
                    }
                    return;
                }
            }
            // A tagged item with no matching capability is hidden rather than left in its earlier
            // state.
            MenuItem.Visible = false;
        }
        public DeviceCapability this[DeviceCapabilitiesEnum deviceCapabilityID]
        {
            get
            {
                // Collects every match into an array on each call and returns the first in list
                // order, so a duplicate added later is never returned.
                DeviceCapability[] filterDevices = (from devicecapability in this
                                     where devicecapability.Capability == deviceCapabilityID
                                     select devicecapability).ToArray();
                if (filterDevices.Length > 0)
                {
                    return filterDevices[0];
                }
                // A missing capability yields null, and a debug message is printed only when that
                // setting is on.
                if (Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    System.Console.WriteLine(deviceCapabilityID + " was not found!");
                    System.Console.Out.Flush();
                }
                
                return null;
            }
        }
        /// <summary>
        /// Goes through the indexer, so a negative result may also print the not-found debug
        /// message.
        /// </summary>
        public bool Contains(DeviceCapabilitiesEnum deviceCapabilityID)
        {
            return (this[deviceCapabilityID]!=null);
        }
    }
}
