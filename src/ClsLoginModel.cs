/*
 * Checks login credentials against the UserDetails table and looks up per-user data through stored
 * procedures. A caller fills LoginId and Password and then calls FunPubBoolUserAuthentication,
 * which encrypts the password, compares it with the stored value and counts only active users. The
 * other two methods take a login id directly and query through
 * ClsCommon.fn_FetchDataFromConfiguration. SetQuestionByUser also stores the found user id in the
 * static FrmLogin.UserID, where other code can read it afterwards.
 */
using System;
using System.Linq;
using MySql.Data.MySqlClient;
using System.Data;
using CommonClass;
using System.Configuration;
using System.ComponentModel;
namespace FATCA_Return
{
    class ClsLoginModel
    {

        #region Properties

        [DisplayName("Login-Id")]
        public string LoginId { get; set; }

        [DisplayName("Password")]
        public string Password { get; set; }

        public string PropPubStrMessage { get; set; }

        public bool rememberMe { get; set; }
        #endregion
        string connectionString = ConfigurationManager.AppSettings["MySqlConnStr"];
        #region Methods

        /// <summary>
        /// Returns true when at least one active row matches both the login id and the encrypted
        /// password, and false when none does or when any exception occurs, which is logged through
        /// ClsLogger first. The password is trimmed before encryption but the login id is not, so a
        /// login id with a trailing space does not match.
        /// </summary>
        public bool FunPubBoolUserAuthentication()
        {
            try
            {
                using (MySqlConnection con = new MySqlConnection(connectionString))
                {
                    con.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM UserDetails WHERE LOGINID=@LID AND PASSWORD = @PWD AND IsActive = 1", con))
                    {
                        cmd.Parameters.AddWithValue("@LID", this.LoginId);
                        // The match works only if the PASSWORD column holds exactly what Encrypt
                        // returns for the same trimmed text and key; a null Password makes Trim
                        // throw, which lands in the catch and yields false.
                        cmd.Parameters.AddWithValue("@PWD", EncryptDecrypt.Encrypt(this.Password.Trim(), "PASSWORD_ENCRYPTION_KEY"));
                        cmd.CommandType = CommandType.Text;
                        int count = Convert.ToInt32(cmd.ExecuteScalar());

                        if (count < 1)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            catch (Exception r)
            {
                ClsLogger ClsLog = new ClsLogger();
                ClsLog.fnLogErrorInDB(r.Message.ToString(), "FunPubBoolUserAuthentication", r);
                return false;
            }
            finally
            {
            }
        } //method definition 

        /// <summary>
        /// Returns the UsrReq value of the first row from Sp_Check_For_Reset, or 0 when the
        /// procedure returns no rows, and as a side effect sets FrmLogin.UserID to that row's
        /// User_Unq_Id. Example: rows (User_Unq_Id 5, UsrReq 1) and (7, 0) set UserID to 5 and
        /// return 1.
        /// </summary>
        public int SetQuestionByUser(string LoginID)
        {
            int iResult = 0;
            ClsCommon OBJ_AUTH = new ClsCommon();
            MySqlParameter[] Param1 = new MySqlParameter[1];
            Param1[0] = new MySqlParameter("User_Id", MySqlDbType.VarChar);
            Param1[0].Value = LoginID;
            DataTable dtStatus = OBJ_AUTH.fn_FetchDataFromConfiguration("Sp_Check_For_Reset", Param1);
            if (dtStatus.Rows.Count > 0)
            {
                FrmLogin.UserID = (from c in dtStatus.AsEnumerable()
                                   select c.Field<int>("User_Unq_Id")).FirstOrDefault();

                // The filter keeps rows whose id equals the first row's id, so the first row kept
                // is the first row itself.
                iResult = (from c in dtStatus.AsEnumerable()
                           where c.Field<int>("User_Unq_Id") == (from d in dtStatus.AsEnumerable()
                                                                 select d.Field<int>("User_Unq_Id")).FirstOrDefault()
                           select c.Field<int>("UsrReq")).FirstOrDefault();
            }
            return iResult;
        }

        /// <summary>
        /// Returns the User_Unq_Id of the first row from Sp_Get_Login_UserID, or 0 when there are
        /// no rows; filtering against the first row's id leaves that same value.
        /// </summary>
        public int LoginUSerID(string LoginID)
        {
            int iResult = 0;

            ClsCommon OBJ_AUTH = new ClsCommon();
            MySqlParameter[] Param1 = new MySqlParameter[1];
            Param1[0] = new MySqlParameter("User_Id", MySqlDbType.VarChar);
            Param1[0].Value = LoginID;
            DataTable dtStatus = OBJ_AUTH.fn_FetchDataFromConfiguration("Sp_Get_Login_UserID", Param1);
            if (dtStatus.Rows.Count > 0)
            {


                iResult = (from c in dtStatus.AsEnumerable()
                           where c.Field<int>("User_Unq_Id") == (from d in dtStatus.AsEnumerable()
                                                                 select d.Field<int>("User_Unq_Id")).FirstOrDefault()
                           select c.Field<int>("User_Unq_Id")).FirstOrDefault();
            }
            return iResult;
        }
        #endregion



    }
}
