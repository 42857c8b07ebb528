using System;
using System.Windows.Forms;
using CFR;

namespace DatPass
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			DatPassForm MainForm = new DatPassForm();
			// The CFR database is opened as DataNetFormParent opens it: Initialize shows the login
			// (on a first run New User sets up the administrator); a failed one ends the program.
			CFRDataBase CFRDB = new CFRDataBase(MainForm, DataBaseApplications.ApplicationDatPass, CFRSettingsFile.DatPassSoftware, null);
			CFRDB.UserLoggedInEvent += new CFRDataBase.UserLoggedInEventHandler(MainForm.UserLoggedIn);
			if (CFRDB.Initialize())
			{
				Application.Run(MainForm);
			}
			CFRDB.Close();
		}
	}
}
