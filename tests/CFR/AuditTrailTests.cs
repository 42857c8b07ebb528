using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CFR;
using Xunit;

namespace Tests.CFRTests
{
    public class AuditTrailTests
    {
        /// <summary>
        /// Alarms go to the audit trail and its view; unexplained ones are found and explained; a new
        /// database is refused while one is unexplained, then made after a backup; a move to a folder that isn't
        /// there is refused and the database stays open where it was; the database moves.
        /// </summary>
        [Fact]
        public void AlarmsAreExplainedThenTheDatabaseIsRenewedAndMoved()
        {
            using (var session = new CfrSession(AdministrationTests.Administrator))
            {
                string moved = Path.Combine(session.Folder, "moved");
                Directory.CreateDirectory(moved);
                session.Login("admin", "secret1")
                       .Then("CFRDBPathForm", f => { CfrSession.Set(f, "DBPathTextBox", Path.Combine(session.Folder, "missing") + "\\"); CfrSession.Click(f, "FormOKButton"); })
                       .Then("CFRDBPathForm", f => { CfrSession.Set(f, "DBPathTextBox", moved + "\\"); CfrSession.Click(f, "FormOKButton"); });
                int alarmEvents = 0, unexplained = 0, shown = 0;
                List<string> beforeRenewal = null;

                session.Run(host =>
                {
                    session.Db.Initialize();
                    session.Db.AlarmWasAddedEvent += (s, e) => alarmEvents++;
                    AddActionToDataBaseDelegate add = session.Db.GetAddActionToDataBaseDelegate();
                    add(DataBaseActions.ActionAlarmOn, "", 1234, "", "High temperature");
                    add(DataBaseActions.ActionAlarmOn, "", 1235, "", "Low temperature");
                    add(DataBaseActions.EnableAutoFirmwareUpdate, "", -1, "", "");   // an action added after Run All
                    List<AlarmEventInformation> alarms;
                    session.Db.FindUnexplainedAlarms(out alarms);
                    unexplained = alarms.Count;
                    session.Db.UpdateAlarmReason(alarms[0], "Door open");
                    session.Db.CreateNewDatabase();                      // refused: one alarm is unexplained
                    session.Db.UpdateAlarmReason(alarms[1], "Defrost");

                    var grid = new DataGridView();
                    host.Controls.Add(grid);
                    session.Db.UpdateAuditTrailInDataGridView(ref grid, null, null);
                    shown = grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
                    beforeRenewal = session.AuditActions();

                    session.Db.CreateNewDatabase();
                    session.Db.MoveDatabase();
                    add(DataBaseActions.EnableAutoFirmwareUpdate, "", -1, "", "");
                    session.Db.MoveDatabase();
                    return true;
                });

                Assert.Equal(2, alarmEvents);
                Assert.Equal(2, unexplained);
                Assert.Equal(new[] { "Login successful", "Alarm on", "Alarm on", "EnableAutoFirmwareUpdate", "Update alarm reason", "Update alarm reason" }, beforeRenewal);
                Assert.Equal(beforeRenewal.Count, shown);
                Assert.Single(Directory.GetFiles(session.Folder, "DatPass *.mdb"));
                Assert.True(File.Exists(Path.Combine(moved, "Current.mdb")));
                Assert.False(File.Exists(Path.Combine(session.Folder, "Current.mdb")));
                Assert.Equal(new[] { "Maintenance", "EnableAutoFirmwareUpdate", "Move database" }, session.AuditActions());
                Assert.Equal(4, session.MessageBoxes.Count);           // the refusal, and the notice and the error of the failed move, and the notice before the move
            }
        }
    }
}
