using System;
using MySql.Data.MySqlClient;

namespace FATCA_Return
{
    internal class ClsCheckMySqlConnection
    {
        /* We will use this variable to get current database */
        private string connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];

        //This is method is reponsible to check the MySql is wheather Runnign or not
        public bool isMySqlConnectionExist()
        {
            //Get a MySql Connection
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {

                    //open database connection
                    conn.Open();
                    //Use query for exucutation on Database, cmd.commandtype= default is text
                    using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM tblintroinformation", conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
            return true;
        }
    }
}
