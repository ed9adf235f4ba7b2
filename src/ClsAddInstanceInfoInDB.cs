/*
 * Records and removes rows in the TBL_HISTORY table, which tracks generated output files. Each
 * call opens its own MySQL connection from the MySqlConnStr app setting and closes it when its
 * using block ends. FunAddFileInfo inserts one row per generated file. FunRemoveFileInfo deletes
 * rows by the same OUTPUT_FILE column, so a file name written by the insert is what the delete
 * matches. Database errors propagate to the caller.
 */
using MySql.Data.MySqlClient;
using System;
using System.Windows.Forms;

namespace FATCA_Return
{
    internal class ClsAddInstanceInfoInDB
    {
        /// <summary>
        /// Read from the MySqlConnStr app setting when the object is constructed, so each instance
        /// keeps the value current at that moment.
        /// </summary>
        private string connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];

        //Insertion of Successfull file Starts
        public void FunAddFileInfo(string UserId, DateTime dateTime, string Return_Name, string Status, string File_Name, string CompleteFilePath)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {
                    conn.Open();
                    // Values are bound as parameters, so file names or paths containing quotes are
                    // sent as data rather than spliced into the SQL text.
                    using (MySqlCommand cmd = new MySqlCommand("INSERT INTO TBL_HISTORY (USERID,REPORTING_DATE,RETURN_NAME,STATUS,OUTPUT_FILE,File_Path) VALUES (@USERID,@REPORTING_DATE,@RETURN_NAME,@STATUS,@OUTPUT_FILE,@File_Path)", conn))
                    {
                        cmd.Parameters.AddWithValue("@USERID", UserId);
                        cmd.Parameters.AddWithValue("@REPORTING_DATE", dateTime);
                        cmd.Parameters.AddWithValue("@RETURN_NAME", Return_Name);
                        cmd.Parameters.AddWithValue("@STATUS", Status);
                        cmd.Parameters.AddWithValue("@OUTPUT_FILE", File_Name);
                        cmd.Parameters.AddWithValue("@File_Path", CompleteFilePath);
                        // The affected-row count is not inspected; success means only that the
                        // statement ran without an error.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }
        //Insertion of Successfull file Ends

        //Removal of UnSuccessfull File Starts
        public void FunRemoveFileInfo(string File_Name, string DB_ERROR_FILE, string SCHEMA_ERROR_FILE)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {
                    conn.Open();
                    // A row is deleted if OUTPUT_FILE equals any one of the three names, for
                    // example the XML file or either error file. If none of them match, nothing is
                    // deleted and no error is raised.
                    using (MySqlCommand cmd = new MySqlCommand("DELETE FROM TBL_HISTORY WHERE OUTPUT_FILE IN(@XML_FILE,@DB_ERROR_FILE,@SCHEMA_ERROR_FILE)", conn))
                    {
                        cmd.Parameters.AddWithValue("@XML_FILE", File_Name);
                        cmd.Parameters.AddWithValue("@DB_ERROR_FILE", DB_ERROR_FILE);
                        cmd.Parameters.AddWithValue("@SCHEMA_ERROR_FILE", SCHEMA_ERROR_FILE);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }
        //Removal of UnSuccessfull File Ends
    }
}
