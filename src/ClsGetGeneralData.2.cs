using CommonClass;
using System;
using System.Configuration;

namespace FATCA_Return
{
    class ClsGetGeneralData
    {
        string connectionString = ConfigurationManager.AppSettings["MySqlConnStr"];

        /// <summary>
        /// Returns the RETURNID of the row whose RETURNNAME equals returnName, or the first one if
        /// several match. If no row matches, it returns an empty string.
        /// </summary>
        public string fnGetSelectedReturnId(string returnName)
        {
            string nReturnID;
            try
            {
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(connectionString))
                {
                    connection.Open();
                    using (var command = new MySql.Data.MySqlClient.MySqlCommand("SELECT RETURNID FROM returndtl WHERE RETURNNAME=@RNAME", connection))
                    {
                        command.Parameters.AddWithValue("@RNAME", returnName);
                        nReturnID = Convert.ToString(command.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return nReturnID;
        }
    }
}
