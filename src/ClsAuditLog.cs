/*
 * Writes one user audit entry by passing six typed parameters to the SP_INSERT_USER_AUDIT_ACTIVITY
 * stored procedure through ClsCommon.fn_InsertDetails. Failures are written to the application log
 * file and not rethrown, so a failed audit never interrupts the caller.
 */
using MySql.Data.MySqlClient;
using System;

namespace FATCA_Return
{
    internal static class ClsAuditLog
    {
        public static void Insert_Audit_Activity(int usr_User_ID, string usr_Module_Name, string usr_Return_Name, string usr_Action, DateTime usr_Audit_DateTime, string usr_Remark)
        {

            ClsCommon objCommon = new ClsCommon();
            // The array is sized for exactly six parameters, and their names must line up with the
            // procedure's arguments, so adding a field means resizing the array and adding a slot.
            MySqlParameter[] prm = new MySqlParameter[6];
            prm[0] = new MySqlParameter("usr_User_ID", MySqlDbType.Int32);
            prm[0].Value = usr_User_ID;
            prm[1] = new MySqlParameter("usr_Module_Name", MySqlDbType.VarChar);
            prm[1].Value = usr_Module_Name;
            prm[2] = new MySqlParameter("usr_Return_Name", MySqlDbType.VarChar);
            prm[2].Value = usr_Return_Name;
            prm[3] = new MySqlParameter("usr_Action", MySqlDbType.VarChar);
            prm[3].Value = usr_Action;
            prm[4] = new MySqlParameter("usr_Audit_DateTime", MySqlDbType.DateTime);
            prm[4].Value = usr_Audit_DateTime;
            prm[5] = new MySqlParameter("usr_Remark", MySqlDbType.VarChar);
            prm[5].Value = usr_Remark;
            try
            {
                // fn_InsertDetails logs its own failure before throwing, so a failed insert
                // produces two log entries: its own and the one written below.
                objCommon.fn_InsertDetails("SP_INSERT_USER_AUDIT_ACTIVITY", prm);
            }
            catch (Exception ex)
            {
                string Message = "ClsAuditLog:Insert_Audit_Activity():Parameter are not comming properly";
                Logger.WriteLogIntoFile(LogMessages.ExceptionMessage(ex, Message, ""), SystemLogfilepath);
            }
        }

        //Define the System Log File Path
        private static string SystemLogfilepath = Logger.GetFilePath(ApplicationLogs.Log_Dir, ApplicationLogs.AppLogFile);
    }
}
