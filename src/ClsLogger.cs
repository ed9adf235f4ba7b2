/*
 * Writes an error record into the TBLLOG table of the MySQL database named by the MySqlConnStr app
 * setting, tagging it with the current user id from FrmLogin.UserId, the local time, the message,
 * the caller's function name and the exception's stack trace. ClsLoginModel and ClsRegistration
 * call it from their own catch blocks, so it swallows every failure of its own and reports it only
 * through a message box.
 */
using System;
using MySql.Data.MySqlClient;
using System.Configuration;
using System.Windows.Forms;

namespace FATCA_Return
{
    class ClsLogger
    {
        /// <summary>
        /// Read from app settings when the logger is created; each call opens and closes its own
        /// connection with it.
        /// </summary>
        string connectionString = ConfigurationManager.AppSettings["MySqlConnStr"];
        public void fnLogErrorInDB(string strErrorMessage, string strFunctionName, Exception ex)
        {
            try
            {
                using (MySqlConnection con = new MySqlConnection(connectionString))
                {
                    con.Open();
                    using (MySqlCommand cmd = new MySqlCommand("INSERT INTO TBLLOG (USER,DATE_TIME,ERROR_MESSAGE,FUNCTION_NAME,FUNCTION_DESCRIPTION) VALUES(@USER,@DATE_TIME,@ERROR_MESSAGE,@FUNCTION_NAME,@FUNCTION_DESCRIPTION)", con))
                    {
                        cmd.Parameters.AddWithValue("@USER", FrmLogin.UserId);
                        cmd.Parameters.AddWithValue("@DATE_TIME", DateTime.Now);
                        cmd.Parameters.AddWithValue("@ERROR_MESSAGE", strErrorMessage);
                        cmd.Parameters.AddWithValue("@FUNCTION_NAME", strFunctionName);
                        // The stack trace, not the message, fills FUNCTION_DESCRIPTION; a null ex
                        // or a null stack trace makes this line throw, which ends in the general
                        // catch below.
                        cmd.Parameters.AddWithValue("@FUNCTION_DESCRIPTION", ex.StackTrace.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (MySqlException m)
            {
                // Any MySqlException, whatever its cause, shows this same connection message, and
                // nothing is rethrown to the caller.
                MessageBox.Show("Could not Connect to MySql Server", "Error in Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex1)
            {
                MessageBox.Show("Error Occured Please Check Error Log");
            }
        }
    }
}
