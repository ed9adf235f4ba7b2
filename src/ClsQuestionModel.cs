/*
 * Fetches every row and column of TBLQUESTIONS into a DataTable and writes any failure to the
 * application log file instead of throwing.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data;
using System.Configuration;

namespace FATCA_Return
{
    class ClsQuestionModel
    {
        public int PropPubIntQuestionId { get; set; }
        public string PropPubStrQuestion { get; set; }
        string connectionString = ConfigurationManager.AppSettings["MySqlConnStr"];

        /// <summary>
        /// Resolved once for the type, when the class is first used, and shared by all instances.
        /// </summary>
        static string SystemLogfilepath = Logger.GetFilePath(ApplicationLogs.Log_Dir, ApplicationLogs.AppLogFile);

        /// <summary>
        /// Always returns a table, because it is created before the try; on an error the caller
        /// still gets it, possibly empty. The two properties above are not used here.
        /// </summary>
        public DataTable GetQuesttion()
        {
            DataTable dtQ = new DataTable();
            try
            {
                using (MySqlConnection con = new MySqlConnection(connectionString))
                {
                    con.Open();

                    using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM TBLQUESTIONS", con))
                    {
                        dtQ.Load(cmd.ExecuteReader());
                    }
                }
            }
            catch (Exception e)
            {
                string Message = "ClsQuestionModel():GetQuesttion():Error in get question ID !!";
                Logger.WriteLogIntoFile(LogMessages.ExceptionMessage(e, Message, ""), SystemLogfilepath);
            }
            finally
            {

            }

            return dtQ;
        } //method definition 


    }
}
