using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Linq;

namespace FATCA_Return
{
    internal class ClsChangePasswordModel
    {
        /* We will use this variable to get current database */
        private string connectionString = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];

        [DisplayName("Login Id")]
        public string loginId { get; set; }

        [DataType(DataType.Password)]
        [DisplayName("Old Password")]
        public string Password { get; set; }

        [DisplayName("New Password")]
        [DataType(DataType.Password)]
        public string NewPassword { get; set; }

        [DataType(DataType.Password)]
        [DisplayName("Confirm New Password")]
        public string ConfirmPassword { get; set; }

        [Required(ErrorMessage = "* Required")]
        public int PropPubIntQuestionId { get; set; }

        [DisplayName("Answer")]
        public string PropPubStrAnswer { get; set; }

        //Method for change password for corresponding User
        public bool FunPubBoolChangePassword()
        {
            try
            {
                //Pass filename present in physical path and get xml file to XDocument
                XDocument xDocUpload = XDocument.Load(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");

                //Getting all parameter tag from XDocument can store in Ienumerable type collection
                var q = xDocUpload.Element("Document").Elements("Row");

                XElement xUserLogin = q.Where(xUser => xUser.Attribute("LoginId").Value == this.loginId && xUser.Attribute("Password").Value == CommonClass.EncryptDecrypt.Encrypt(this.Password.Trim(), "ENCRYPTION_KEY_PLACEHOLDER")).First();
                xUserLogin.SetAttributeValue("Password", CommonClass.EncryptDecrypt.Encrypt(this.NewPassword.Trim(), "ENCRYPTION_KEY_PLACEHOLDER"));
                xUserLogin.SetAttributeValue("QuestionId", this.PropPubIntQuestionId);
                xUserLogin.SetAttributeValue("Answer", this.PropPubStrAnswer);
                xDocUpload.Save(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
                return true;
            }
            catch
            {
                return false;
            }
        }

        //Method for update password when user will forgot the password for corresponding USER
        public bool FunPubBoolUpdatePassword()
        {
            try
            {
                //Pass filename present in physical path and get xml file to XDocument
                XDocument xDocUpload = XDocument.Load(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");

                //Getting all parameter tag from XDocument can store in Ienumerable type collection
                var q = xDocUpload.Element("Document").Elements("Row");

                XElement xUserPasswordUpdate = q.Where(xUser => xUser.Attribute("LoginId").Value == loginId).First();
                xUserPasswordUpdate.SetAttributeValue("Password", CommonClass.EncryptDecrypt.Encrypt(NewPassword.Trim(), "ENCRYPTION_KEY_PLACEHOLDER"));
                xDocUpload.Save(System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
                return true;
            }
            catch
            {
                return false;
            }
        }

        //Method for update Questions when user will chnage the password for corresponding USER
        public bool FunPubBoolChangeQuestion()
        {
            //Get a MySql Connection
            try
            {
                using (MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(connectionString))
                {

                    //open database connection
                    conn.Open();
                    //Use query for exucutation on Database, cmd.commandtype= default is text
                    using (MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand("UPDATE USERDETAILS SET QUESTIONID = @QID , ANSWER = @ANSWER WHERE LOGINID = @LNID", conn))
                    {
                        cmd.Parameters.AddWithValue("@LNID", loginId);
                        cmd.Parameters.AddWithValue("@QID", PropPubIntQuestionId);
                        cmd.Parameters.AddWithValue("@ANSWER", PropPubStrAnswer);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (System.Exception)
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
