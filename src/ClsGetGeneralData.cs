/*
 * Looks up a return's id by its exact name in the MySQL returndtl table, using a connection string
 * read from the MySqlConnStr app setting.
 */
using System;
using MySql.Data.MySqlClient;
using System.Configuration;

namespace FATCA_Return
{
    class ClsGetGeneralData
    {

        public string fnGetSelectedReturnId(string returnName)
        {
            string returnId;
            try
            {
                // Each call opens and disposes its own connection, so no connection state carries
                // between lookups.
                using (MySqlConnection connection = new MySqlConnection(connectionString))
                {
                    connection.Open();
                    using (MySqlCommand command = new MySqlCommand("SELECT RETURNID FROM returndtl WHERE RETURNNAME=@RNAME", connection))
                    {
                        // The name is bound as a parameter value rather than spliced into the SQL
                        // text.
                        command.Parameters.AddWithValue("@RNAME", returnName);
                        // With no matching row ExecuteScalar returns null; that and a NULL
                        // RETURNID give an empty string.
                        returnId = Convert.ToString(command.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return returnId;
        }

        /// <summary>
        /// Read from configuration when the instance is constructed, before any lookup runs.
        /// </summary>
        string connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
    }
}
