/*
 * Wraps data access for the application: reading an Excel file's column structure through OLE DB,
 * running ad hoc SQL against MySQL, and calling stored procedures to fetch tables, run updates or
 * get affected-row counts. Each method opens its own connection and closes it in finally or via
 * using, so callers never hold connection state. The stored-procedure helpers share one pattern:
 * StoredProcedure command type, a 300-second timeout, the caller's parameters added in array
 * order, then ExecuteNonQuery or a DataAdapter fill. Most helpers log failures to the application
 * log file and throw a generic Exception, while fn_FetchData shows a message box and rethrows the
 * original.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FATCA_Return
{
    public class ClsCommon
    {
        /* We will use this variable to get current database */
        private string connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];

        /************************FOR CONFIGURATION *****************************/
        //Define the System Log File Path
        private static string SystemLogfilepath = Logger.GetFilePath(ApplicationLogs.Log_Dir, ApplicationLogs.AppLogFile);

        /*************This function help to find schema of the excel File***********************************/
        public DataTable FunPubDTQueryOnExcelStructure(string ParamStrExcelFile, string ParamStrQuery)
        {
            string connectionstring = "";
            // The extension check is case-insensitive because of ToUpper. Only .xls selects the
            // Jet 4.0 provider; any other extension, including .xlsx or none, selects ACE 12.0.
            if (Path.GetExtension(ParamStrExcelFile).ToUpper() == ".XLS")
            {
                // HDR=No makes the first sheet row data instead of headers, so columns get generic
                // names. IMEX=1 makes columns with mixed types read as text.
                connectionstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + ParamStrExcelFile + "';Extended Properties= 'Excel 8.0;HDR=No;IMEX=1'";
            }
            else
            {
                connectionstring = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source='" + ParamStrExcelFile + "';Extended Properties= 'Excel 12.0;HDR=No;IMEX=1'";
            }

            OleDbDataAdapter objadpt = new OleDbDataAdapter(ParamStrQuery, connectionstring);

            DataTable dt = new DataTable();
            // FillSchema reads only the column structure, so the returned table has columns and no
            // rows.
            objadpt.FillSchema(dt, SchemaType.Source);
            return dt;
        }
        /***************************************************************/


        /*************This function runs the query on the database***********************************/
        public DataTable FunPubDTQueryOnExcel(string ParamStrExcelFile, string ParamStrQuery)
        {
            // The file argument is never used; the query runs against the MySQL database named by
            // the MySqlConnStr setting.
            string connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                MySqlDataAdapter objadpt = new MySqlDataAdapter(ParamStrQuery, conn);

                DataTable dt = new DataTable();
                objadpt.Fill(dt);
                // Returning inside the using still closes the connection, after all rows are
                // loaded into the table.
                return dt;
            }
        }
        /***************************************************************/

        //Methods to retrive the data from the database
        public DataTable fn_FetchData(string StoredProcedureName)
        {
            DataTable dt = new DataTable();
            MySqlConnection conn = new MySqlConnection(connectionString);
            try
            {
                {
                    conn.Open();
                    MySqlCommand myComm = new MySqlCommand(StoredProcedureName, conn);
                    myComm.CommandType = CommandType.StoredProcedure;
                    // 300 seconds allows long-running procedures before the command times out.
                    myComm.CommandTimeout = 300;
                    MySqlDataAdapter myAdapter = new MySqlDataAdapter();
                    myAdapter.SelectCommand = myComm;
                    myAdapter.Fill(dt);
                    myComm.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The error is shown to the user as a dialog, then the bare throw passes the
                // original exception on to the caller.
                MessageBox.Show(ex.Message + ex.InnerException, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
            finally
            {
                // This runs on both success and failure, so the connection is released even when
                // Fill throws.
                conn.Close();
                conn.Dispose();
            }
            return dt;
        }

        //Methods to insert the data into the database
        public void fn_InsertDetails(string StoredProcedureName, MySqlParameter[] parameterValues)
        {
            var connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
            var conn = new MySqlConnection(connectionString);
            try
            {
                {
                    conn.Open();
                    var myComm = new MySqlCommand(StoredProcedureName, conn);
                    myComm.CommandType = CommandType.StoredProcedure;
                    myComm.CommandTimeout = 300;
                    // Count() on an array gives its length. A null array throws here, inside the
                    // try, so it is reported as the generic exception below.
                    for (int index = 0; index < parameterValues.Count(); index++)
                    {
                        myComm.Parameters.Add(parameterValues[index]);
                    }

                    myComm.ExecuteNonQuery();
                    myComm.Dispose();
                }
            }
            catch (Exception ex)
            {
                string Message = "ClsCommon():fn_InsertDetails():Check all parameters and check update with store procedure";
                Logger.WriteLogIntoFile(LogMessages.ExceptionMessage(ex, Message, ""), SystemLogfilepath);
                // The original exception is not attached as the inner exception, so its details
                // survive only in the log file.
                throw new Exception("Check all parameters and check update with store procedure!!");
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
        }

        //Methods to insert the data into the database
        public int fn_InsertDetailsGetResult(string StoredProcedureName, MySqlParameter[] parameterValues)
        {
            // Definitely assigned, because the only path that skips the assignment is the catch,
            // which always throws.
            int i;
            var connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
            var conn = new MySqlConnection(connectionString);
            try
            {
                {
                    conn.Open();
                    var myComm = new MySqlCommand(StoredProcedureName, conn);
                    myComm.CommandType = CommandType.StoredProcedure;
                    myComm.CommandTimeout = 300;
                    for (int index = 0; index < parameterValues.Count(); index++)
                    {
                        myComm.Parameters.Add(parameterValues[index]);
                    }

                    // ExecuteNonQuery returns the affected-row count reported by the server for
                    // the call, and that count becomes this method's result.
                    i = myComm.ExecuteNonQuery();
                    myComm.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The log text names fn_InsertDetails, so entries from this method read the same
                // as that method's entries.
                string Message = "ClsCommon():fn_InsertDetails():Check all parameters and check update with store procedure";
                Logger.WriteLogIntoFile(LogMessages.ExceptionMessage(ex, Message, ""), SystemLogfilepath);
                throw new Exception("Check all parameters and check update with store procedure!!");
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
            return i;
        }

        //Methods to insert the data into the database
        public DataTable fn_InsertFromGetDetails(string StoredProcedureName, MySqlParameter[] parameterValues)
        {
            DataTable dt = new DataTable();
            string connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
            MySqlConnection conn = new MySqlConnection(connectionString);
            try
            {
                {
                    conn.Open();
                    MySqlCommand myComm = new MySqlCommand(StoredProcedureName, conn);
                    myComm.CommandType = CommandType.StoredProcedure;
                    myComm.CommandTimeout = 300;
                    for (int index = 0; index < parameterValues.Count(); index++)
                    {
                        myComm.Parameters.Add(parameterValues[index]);
                    }

                    MySqlDataAdapter myAdapt = new MySqlDataAdapter();
                    myAdapt.SelectCommand = myComm;
                    // Despite the method's name, this fills the table from whatever result set the
                    // procedure returns.
                    myAdapt.Fill(dt);
                    myComm.Dispose();
                }
            }
            catch (Exception ex)
            {
                string Message = "ClsCommon():fn_InsertDetails():Check all parameters and check update with store procedure";
                Logger.WriteLogIntoFile(LogMessages.ExceptionMessage(ex, Message, ""), SystemLogfilepath);
                // The caller gets only this generic message, whatever the real database error was.
                throw new Exception("Check all parameters and check update with store procedure!!");
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
            return dt;
        }

        //Methods to retrive the data from the database
        public DataTable fn_FetchDataFromConfiguration(string StoredProcedureName, MySqlParameter[] parameterValues)
        {
            DataTable dt = new DataTable();
            string connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
            MySqlConnection conn = new MySqlConnection(connectionString);
            try
            {
                {
                    conn.Open();
                    MySqlCommand myComm = new MySqlCommand(StoredProcedureName, conn);
                    myComm.CommandType = CommandType.StoredProcedure;
                    myComm.CommandTimeout = 300;
                    for (int index = 0; index < parameterValues.Count(); index++)
                    {
                        myComm.Parameters.Add(parameterValues[index]);
                    }

                    MySqlDataAdapter myAdapter = new MySqlDataAdapter();
                    myAdapter.SelectCommand = myComm;
                    myAdapter.Fill(dt);
                    myComm.Dispose();
                }
            }
            catch (Exception ex)
            {
                // This message is logged for any failure in the call, not only an empty return ID.
                string Message = "ClsComman():fn_FetchDataFromConfiguration():Return ID is empty";
                Logger.WriteLogIntoFile(LogMessages.ExceptionMessage(ex, Message, ""), SystemLogfilepath);
                throw new Exception("Please Parameter and datatypes of parameter in stroreprocedure!!");
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
            return dt;
        }

        /// <summary>
        /// Static, so one value is shared by every instance in the process. Nothing in this class
        /// reads or writes it.
        /// </summary>
        public static bool chkForProgressInLoop = false;
    }
}
