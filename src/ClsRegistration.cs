/*
 * Checks and stores a time-limited registration key bound to this machine's network adapter. A key
 * decrypts to text of the form date|MAC and is valid when the MAC equals what GetMACAddress
 * reports and the date is still ahead. FunPubRegister validates a new key and writes it into
 * tblregkey under the RegKeyID app setting; FunPubIsRegistered reads it back from there, repeats
 * the checks and turns every failure into false.
 */
using MySql.Data.MySqlClient;
using System;
using System.Configuration;
using System.Management;
using CommonClass;
using System.Windows.Forms;

namespace FATCA_Return
{
    class ClsRegistration
    {
        string connectionString = ConfigurationManager.AppSettings["MySqlConnStr"];

        /// <summary>
        /// Returns the MAC of the first IP-enabled adapter WMI reports, with colons turned into
        /// hyphens, so 00:1A:2B:3C:4D:5E becomes 00-1A-2B-3C-4D-5E; with no enabled adapter it
        /// returns an empty string. Each enumerated object is disposed, including those after the
        /// match.
        /// </summary>
        string GetMACAddress()
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            string MACAddress = string.Empty;
            foreach (ManagementObject mo in moc)
            {
                if (MACAddress == string.Empty)
                {
                    if ((bool)mo["IPEnabled"] == true) MACAddress = mo["MacAddress"].ToString();
                }
                mo.Dispose();
            }
            MACAddress = MACAddress.Replace(":", "-");
            return MACAddress;
        }

        /// <summary>
        /// Reads the stored key for the configured RegKeyID and hands it to the string overload;
        /// the exceptions that overload throws for an invalid, foreign or expired key, and any
        /// database error, all become false here, so the reason is lost. A missing RegKeyID setting
        /// is queried as an empty string.
        /// </summary>
        public bool FunPubIsRegistered()
        {
            string RegKey = "";
            try
            {
                using (MySqlConnection con = new MySqlConnection(connectionString))
                {
                    string RegKeyID = ConfigurationManager.AppSettings["RegKeyID"];
                    con.Open();

                    using (MySqlCommand command = new MySqlCommand("SELECT REGKEY FROM tblregkey where regkeyid=@regKeyId", con))
                    {
                        command.Parameters.AddWithValue("@regKeyId", RegKeyID ?? string.Empty);
                        MySqlDataReader dataReader = command.ExecuteReader();

                        if (dataReader.HasRows)
                        {
                            // If several rows match, the last one read wins; with none, RegKey
                            // stays empty and the overload decides.
                            while (dataReader.Read())
                            {

                                RegKey = dataReader[0].ToString();
                            }
                        }
                        dataReader.Close();

                        return FunPubIsRegistered(RegKey);
                    }
                }
            }
            catch (MySqlException ex)
            {
                return false;
            }
            catch (Exception ex1)
            {
                return false;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Returns true or throws with a message naming the failure: undecryptable or malformed
        /// text, a MAC other than this machine's, or an expiry already past. DateTime.Parse uses
        /// the current culture, so the date inside the key must be in a form that culture accepts,
        /// and the MAC must use hyphens to match GetMACAddress.
        /// </summary>
        public bool FunPubIsRegistered(string StrRegKey)
        {
            string strDecryptedVal = string.Empty;
            DateTime regDateTime = default(DateTime);
            string strMAC = string.Empty;
            try
            {
                strDecryptedVal = EncryptDecrypt.Decrypt(StrRegKey, "REGISTRATION_KEY");
                // Text without a pipe makes the [1] index throw, which the catch reports as an
                // invalid key.
                regDateTime = DateTime.Parse(strDecryptedVal.Split('|')[0]);
                strMAC = strDecryptedVal.Split('|')[1];
            }
            catch
            {
                throw new Exception("Invalid Registration Key!!!");
            }

            if (strMAC != GetMACAddress())
                throw new Exception("Registration not valid for current system!!!");

            // A date equal to the current time still passes this check.
            if (regDateTime < DateTime.Now)
                throw new Exception("Registration Expired!!!");

            // Reaching this line means both checks passed; the expression evaluates them again
            // with fresh GetMACAddress and DateTime.Now calls.
            return strMAC == GetMACAddress() && regDateTime >= DateTime.Now;
        }

        /// <summary>
        /// Returns -1 when the key cannot be decrypted, its date does not parse or its MAC is not
        /// this machine's, -2 when its date is now or earlier, and otherwise 1 after attempting the
        /// update, even if no row matched or the database call failed; those cases show a message
        /// box or go to ClsLogger.
        /// </summary>
        public int FunPubRegister(string ParamRegVal)
        {
            string strDecryptedVal = string.Empty;
            int intStatus = -1;
            DateTime regDateTime = default(DateTime);

            try
            {
                strDecryptedVal = EncryptDecrypt.Decrypt(ParamRegVal, "REGISTRATION_KEY");
            }
            catch
            {
                return -1;
            }

            // TryParse keeps a bad date from throwing, and && skips the MAC comparison once the
            // date has failed.
            bool blnValidKey = DateTime.TryParse(strDecryptedVal.Split('|')[0], out regDateTime) && strDecryptedVal.Split('|')[1] == GetMACAddress();
            if (!blnValidKey)
            {
                return -1;
            }

            if (regDateTime <= DateTime.Now)
            {
                return -2;
            }

            try
            {
                using (MySqlConnection con = new MySqlConnection(connectionString))
                {
                    con.Open();
                    {
                        string RegKeyID = ConfigurationManager.AppSettings["RegKeyID"];
                        using (MySqlCommand command = new MySqlCommand("UPDATE tblregkey set RegKey=@regKey where regkeyid=@regKeyId", con))
                        {
                            // The still-encrypted key is stored, so FunPubIsRegistered can decrypt
                            // and check it again later.
                            command.Parameters.AddWithValue("@regKey", ParamRegVal);
                            command.Parameters.AddWithValue("@regKeyId", RegKeyID ?? string.Empty);
                            int result = command.ExecuteNonQuery();
                            if (result == 0)
                            {
                                MessageBox.Show("Invalid RegKeyID : " + RegKeyID);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ClsLogger ClsLog = new ClsLogger();
                ClsLog.fnLogErrorInDB(e.Message.ToString(), "FunPubRegister", e);
            }
            finally
            {

            }
            return 1;
        }
    }
}
