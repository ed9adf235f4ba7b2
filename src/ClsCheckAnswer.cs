/*
 * Queries and updates the UserDetails table for the password-recovery and password-change flow:
 * checking a security answer, checking an old password, and storing a new password, either alone
 * or together with a new question and answer. Passwords go through
 * CommonClass.EncryptDecrypt.Encrypt before being stored or compared, so the SQL compares
 * encrypted values and never plain text. Direct SQL uses a fresh connection per call, while the
 * combined update goes through ClsCommon.fn_InsertDetails and SP_Update_New_Password. Failure
 * handling differs by method: rethrow, log then rethrow, or log and return false.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace FATCA_Return
{
    internal class ClsCheckAnswer
    {
        /* We will use this variable to get current database */
        private string connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];

        //This method is default for test the question is correct or not for a corresponding USER
        public bool FunPubBoolIsQuestionAnsMatched(string strQuestionIndex, string LoginId, string strAnswer)
        {
            //Get a MySql Connection
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {

                    //open database connection
                    conn.Open();
                    //Use query for exucutation on Database, cmd.commandtype= default is text
                    using (MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM UserDetails WHERE LOGINID=@LID AND QUESTIONID = @QID AND ANSWER=@ANS", conn))
                    {
                        cmd.Parameters.AddWithValue("@LID", LoginId);
                        // The question index is passed as a string, and the answer is compared
                        // exactly as given, with no trimming or encryption.
                        cmd.Parameters.AddWithValue("@QID", strQuestionIndex);
                        cmd.Parameters.AddWithValue("@ANS", strAnswer);
                        cmd.CommandType = CommandType.Text;
                        int res = Convert.ToInt32(cmd.ExecuteScalar());
                        // True when at least one row matches. For example, res 1 or 2 returns true
                        // and res 0 returns false.
                        if (!(res < 1))
                        {
                            return true;
                        }
                        return false;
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

        //This method is using for update the password for the corresspoding USER
        public void fnUpdatePassword(string LoginId, string Password)
        {
            //Get a MySql Connection
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {

                    //open database connection
                    conn.Open();
                    //Use query for exucutation on Database, cmd.commandtype= default is text
                    using (MySqlCommand cmd = new MySqlCommand("UPDATE UserDetails SET PASSWORD = @PASSWORD WHERE LOGINID=@LID", conn))
                    {
                        cmd.Parameters.AddWithValue("@LID", LoginId);
                        // The password is encrypted exactly as passed, without trimming, so
                        // surrounding spaces become part of the stored value.
                        cmd.Parameters.AddWithValue("@PASSWORD", CommonClass.EncryptDecrypt.Encrypt(Password, "ENCRYPTION_KEY_PLACEHOLDER"));
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                string Message = "fnUpdatePassword():fnupdatePasswordandQuestion():Please Password Updation process!!";                
                Logger.WriteLogIntoFile(LogMessages.ExceptionMessage(ex, Message, ""), SystemLogfilepath);
                // A bare throw keeps the original exception and stack trace after the log entry is
                // written.
                throw;
            }
            finally
            {
            }
        }

        //This method is using for update the password for the corresspoding USER
        public void fnupdatePasswordandQuestion(int User_ID, string NewPassword, string LoginID, int QuestionID, string Ans)
        {
            ClsCommon objCommon = new ClsCommon();
            MySqlParameter[] prm = new MySqlParameter[5];
            prm[0] = new MySqlParameter("Usr_ID", MySqlDbType.Int32);
            prm[0].Value = User_ID;
            prm[1] = new MySqlParameter("usr_NewPassword", MySqlDbType.VarChar);
            // The new password is trimmed before encryption, so " abc " and "abc" store the same
            // value. A null NewPassword fails here, before the try, so that failure is not logged.
            prm[1].Value = CommonClass.EncryptDecrypt.Encrypt(NewPassword.Trim(), "ENCRYPTION_KEY_PLACEHOLDER");
            prm[2] = new MySqlParameter("usr_LOGIN_ID", MySqlDbType.VarChar);
            prm[2].Value = LoginID;
            prm[3] = new MySqlParameter("usr_Question_ID", MySqlDbType.Int32);
            prm[3].Value = QuestionID;
            prm[4] = new MySqlParameter("usr_Ans", MySqlDbType.VarChar);
            prm[4].Value = Ans;
            try
            {
                // On failure, fn_InsertDetails logs the error and throws a generic exception. This
                // catch logs again and rethrows that generic exception, not the database error.
                objCommon.fn_InsertDetails("SP_Update_New_Password", prm);
            }
            catch (Exception ex)
            {
                string Message = "ClsCheckAnswer():fnupdatePasswordandQuestion():Please Password Updation process!!";
                Logger.WriteLogIntoFile(LogMessages.ExceptionMessage(ex, Message, ""), SystemLogfilepath);
                throw;
            }
        }

        //This method checks the old password for the corresspoding USER
        public bool CheckOldPassword(string LoginID, string OldPassword)
        {
            //Get a MySql Connection
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {

                    //open database connection
                    conn.Open();
                    //Use query for exucutation on Database, cmd.commandtype= default is text
                    using (MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM UserDetails WHERE LOGINID=@LID AND PASSWORD = @PWD", conn))
                    {
                        cmd.Parameters.AddWithValue("@LID", LoginID);
                        // The old password is trimmed and encrypted before the query, so the value
                        // compared against the PASSWORD column is the encrypted form.
                        cmd.Parameters.AddWithValue("@PWD", CommonClass.EncryptDecrypt.Encrypt(OldPassword.Trim(), "ENCRYPTION_KEY_PLACEHOLDER"));
                        cmd.CommandType = CommandType.Text;
                        int res = Convert.ToInt32(cmd.ExecuteScalar());
                        // Same rule as the answer check: any count of one or more means the login
                        // and password matched.
                        if (!(res < 1))
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                var LogClass = new ClsLogger();
                // The error is recorded in the database through ClsLogger and also in the log
                // file.
                LogClass.fnLogErrorInDB(ex.Message.ToString(), "FunPubBoolUserAuthentication", ex);
                string Message = "ClsCheckAnswer():fnupdatePasswordandQuestion():Please Password Updation process!!";
                Logger.WriteLogIntoFile(LogMessages.ExceptionMessage(ex, Message, ""), SystemLogfilepath);
                // Returning false on error means the caller sees a database failure exactly as it
                // sees a wrong password.
                return false;
            }
            finally
            {
            }
        }
        //Define the System Log File Path
        private static string SystemLogfilepath = Logger.GetFilePath(ApplicationLogs.Log_Dir, ApplicationLogs.AppLogFile);
    }
}
