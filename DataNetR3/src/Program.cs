using System;
using System.Collections.Generic;
using System.Windows.Forms;

using IxtaVex.Settings;
using System.IO;
using System.Diagnostics;


namespace DataNetR3
{
	static class Program
	{
		[STAThread]
		static void Main(string[] Args)
		{
			try
			{
				SwitchLanguage(null);
				Application.EnableVisualStyles();
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

				// new release - reset the upgradeRequired setting
				if (Properties.Settings.Default.UpgradeRequired)
				{
					Properties.Settings.Default.Upgrade();
					Properties.Settings.Default.UpgradeRequired = false;
					Properties.Settings.Default.Save();
				}

				// now run the restore procedure if there are any pending restore operations
				if (Properties.Settings.Default.RestorePending)
				{
					try
					{
						AuxiliaryLibrary.Tools.IO.DirectoryDeepCopy(Properties.Settings.Default.RestoreSourcePath,
						                                            Properties.Settings.Default.RestoreDestinationPath, true);
						Directory.Delete(Properties.Settings.Default.RestoreSourcePath, true);
					}
					catch (Exception ex)
					{
						MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1503") + ex.Message);
					}
					finally
					{
						Properties.Settings.Default.RestorePending = false;
						Properties.Settings.Default.Save();
					}
				}

#if !C2
				if (!SettingsFile.BaseSettings.SomeModuleRequiresElevatedPermissions && Properties.Settings.Default.FirstTimeRun && !SettingsFile.BaseSettings.JalneriaVersion)
				{
					Dialogs.InitialRegistration.InitialRegistrationDialog InitialRegistrationForm = new Dialogs.InitialRegistration.InitialRegistrationDialog();
					if (InitialRegistrationForm.ShowDialog() != DialogResult.OK)
					{
						return;
					}

					Properties.Settings.Default.FirstTimeRun = false;
					Properties.Settings.Default.Save();
				}
#endif

				DataNetFormParent ParentForm = new DataNetFormParent();
				SettingsFile.ParentForm = ParentForm;

				if (DataNetFormParent.ExitNow)
				{
					return;
				}

				SwitchLanguage(ParentForm);

				SingleApplication.Run(ParentForm);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Application encountered an error: " + ex.Message + "\r\n-> " + ex.StackTrace, "Unexpected Error");
			}
		}

		private static void SwitchLanguage(Form form)
		{
			try
			{
				// read settings and check language
				if (Properties.Settings.Default.Language < 0)
					return;
				
				// change thread culture
				int lang = Properties.Settings.Default.Language;
				System.Globalization.CultureInfo cinfo = new System.Globalization.CultureInfo(lang);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cinfo.Name);

				// load appropriate form

				if (form != null)
					localizeForm(form, cinfo.Name);
			}
			catch (Exception)
			{
			}
		}

		static void localizeForm(Form frm, string lang)
		{
			System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(frm.GetType());

			manager.ApplyResources(frm, "$this", new System.Globalization.CultureInfo(lang));
			applyResources(manager, frm.Controls, lang);
		}

		static void applyResources(System.ComponentModel.ComponentResourceManager manager, Control.ControlCollection ctls, string lang)
		{
			foreach (Control ctl in ctls)
			{
				manager.ApplyResources(ctl, ctl.Name, new System.Globalization.CultureInfo(lang));
				applyResources(manager, ctl.Controls, lang);

				if (ctl.GetType() == typeof(MenuStrip))
				{
					MenuStrip msStrip = (MenuStrip)ctl;

					foreach (ToolStripItem strip in msStrip.Items)
					{
						if (strip is ToolStripDropDownItem)
						{
							manager.ApplyResources(strip, strip.Name, new System.Globalization.CultureInfo(lang));
							foreach (ToolStripItem strip2 in ((ToolStripDropDownItem)strip).DropDownItems)
							{
								manager.ApplyResources(strip2, strip2.Name, new System.Globalization.CultureInfo(lang));
							}
						}
					}
				}

				else if (ctl.GetType() == typeof(ToolStrip))
				{
					ToolStrip tsStrip = (ToolStrip)ctl;

					foreach (ToolStripItem strip in tsStrip.Items)
					{
						if (strip is ToolStripButton)
						{
							manager.ApplyResources(strip, strip.Name, new System.Globalization.CultureInfo(lang));
						}
					}
				}

				else if (ctl.GetType() == typeof(StatusStrip))
				{
					StatusStrip statusStrip = (StatusStrip)ctl;

					foreach (ToolStripItem strip in statusStrip.Items)
					{
						if (strip is ToolStripStatusLabel)
						{
							manager.ApplyResources(strip, strip.Name, new System.Globalization.CultureInfo(lang));
						}
					}
				}
			}
		}
        public static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            if (Directory.Exists(target.FullName) == false)
            {
                Directory.CreateDirectory(target.FullName);
            }

            // Copy each file into it's new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }



	}
}
