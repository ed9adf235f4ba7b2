/*
 * Stores and looks up user accounts in two places: a MySQL USERDETAILS table reached through the
 * MySqlConnStr setting, and an XML file named XML_User.xml. The file's folder is built from the
 * RepositoryPath and XmlDataBasePath settings. Each instance carries one user's fields in its
 * properties, and its methods read those properties when writing. The insert and the
 * duplicate-login checks go to MySQL. Creation, updates, password changes and lookups work on Row
 * elements in the XML file, loading the whole document each time and saving it back after changes.
 * Passwords go through EncryptDecrypt.Encrypt before they are stored in either place.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CommonClass;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;



using MySql.Data.MySqlClient;
using System.Data.SqlClient;


namespace FATCA_Return
{
    /// <summary>
    /// Serves both as a user record, filled by callers or by the select methods, and as the object
    /// whose methods persist or query records; the DisplayName and DataType attributes only set
    /// labels and hints that descriptor-based binding reads.
    /// </summary>
    class ClsUserModel
    {
        int _int_User_ID;

        string _str_User_Name;

        string _str_Login_Identity;

        string _str_Email_ID;

        bool _bool_IsActive;

        string _str_Role_Descri;
        /// <summary>
        /// Backs PropPubIntRoleId, which the XML methods read and write; the MySQL insert takes its
        /// role from the separate Role_ID property instead.
        /// </summary>
        int _int_Role_ID;
        string _str_Login_ID;

        string _str_Password;

        string _str_Confirm_Password;

     
        /// <summary>
        /// These four fields persist as the CategoryId, QuestionId and Answer attributes of a Row,
        /// plus a category name the methods shown never read or write.
        /// </summary>
        int _int_Category_Id;
        string _str_Category_Name;
        int _int_Question_Id;
        string _str_Answer;

        public int PropPubIntUserId
        {
            get { return _int_User_ID; }
            set { _int_User_ID = value; }
        }

        [DisplayName("User Name")]
        public string PropPubStrName
        {
            get { return _str_User_Name; }
            set { _str_User_Name = value; }
        }

        [DisplayName("User LoginId")]
        public string PropPubStrLoginIdentity
        {
            get { return _str_Login_Identity; }
            set { _str_Login_Identity = value; }
        }

        [DisplayName("Email Address")]
        public string PropPubStrEmail
        {
            get { return _str_Email_ID; }
            set { _str_Email_ID = value; }
        }

        [DisplayName("Is Active")]
        public bool PropPubBoolIsActive
        {
            get { return _bool_IsActive; }
            set { _bool_IsActive = value; }
        }

        [DisplayName("Role")]
        public string PropPubStrRoleDescri
        {
            get { return _str_Role_Descri; }
            set { _str_Role_Descri = value; }
        }

        public int PropPubIntRoleId
        {
            get { return _int_Role_ID; }
            set { _int_Role_ID = value; }
        }

        [DisplayName("Login-Id")]
        public string PropPubStrLoginId
        {
            get { return _str_Login_ID; }
            set { _str_Login_ID = value; }
        }

        [DataType(DataType.Password)]
        [DisplayName("Password")]
        public string PropPubStrPassword
        {
            get { return _str_Password; }
            set { _str_Password = value; }
        }

        [DisplayName("Confirm Password")]
        [DataType(DataType.Password)]
        public string PropPubStrConfirmPassword
        {
            get { return _str_Confirm_Password; }
            set { _str_Confirm_Password = value; }
        }

        string _str_Forms;
        public string PropPubStrForms
        {
            get { return _str_Forms; }
            set { _str_Forms = value; }
        }

        public int PropPubIntCategoryId
        {
            get { return _int_Category_Id; }
            set { _int_Category_Id = value; }
        }

        [DisplayName("Category")]
        public string PropPubStrCategoryName
        {
            get { return _str_Category_Name; }
            set { _str_Category_Name = value; }
        }

        public int PropPubIntQuestionId
        {
            get { return _int_Question_Id; }
            set { _int_Question_Id = value; }
        }
        /// <summary>
        /// Shown under the label Question, but its value is saved and read back as the Answer
        /// attribute that pairs with QuestionId.
        /// </summary>
        [DisplayName("Question")]
        public string PropPubStrAnswer
        {
            get { return _str_Answer; }
            set { _str_Answer = value; }
        }


        /// <summary>
        /// Builds a fresh document with a declaration, a comment and a Document root holding
        /// exactly one Row, whose UserId is the literal "101"; saving replaces the whole file, so
        /// earlier rows are not kept. Answer is turned from null into an empty string because
        /// XAttribute rejects a null value; a null name, email, login or password would throw
        /// instead.
        /// </summary>
        private void FunPubVoidCreateUser()
        {
            var xDoc = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),                    
                 new XComment("***** User Details ******"),
                    new XElement("Document",
                    new XElement("Row", new XAttribute("UserId", "101"), new XAttribute("Name", PropPubStrName), new XAttribute("EmailId", PropPubStrEmail),
                               new XAttribute("RoleId", PropPubIntRoleId), new XAttribute("LoginId", PropPubStrLoginId), new XAttribute("Password", EncryptDecrypt.Encrypt(PropPubStrPassword, "ENCRYPTION_KEY_PLACEHOLDER")),
                               new XAttribute("Status", PropPubBoolIsActive), new XAttribute("QuestionId", PropPubIntQuestionId),new XAttribute("Answer",PropPubStrAnswer ==null?"":PropPubStrAnswer),new XAttribute("CategoryId", PropPubIntCategoryId) )
                    )
                );
            // The path is plain concatenation, so the two settings must already include their
            // separators; for example "Repo\" plus "Data\" gives "Repo\Data\XML_User.xml".
            xDoc.Save(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
        }

        //initialising connection string

       string connectionString = ConfigurationManager.AppSettings["MySqlConnStr"];

        /// <summary>
        /// Static, so the log file path is worked out once, when the class is first initialised,
        /// and shared by all instances.
        /// </summary>
        static string SystemLogfilepath = Logger.GetFilePath(ApplicationLogs.Log_Dir, ApplicationLogs.AppLogFile);

        /// <summary>
        /// Parses every Row's UserId as an int and returns the largest plus one; rows 101 and 102
        /// give 103. A file with no Row throws from Max on an empty sequence, and a non-numeric
        /// UserId throws a FormatException.
        /// </summary>
        int maxId()
        {
            XDocument xDoc = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
            int iMaxId = xDoc.Descendants("Row").Select(emp => int.Parse(emp.Attribute("UserId").Value)).Max();
            iMaxId = iMaxId + 1;
            return iMaxId;
        }

        /// <summary>
        /// Writes one row through a parameterised INSERT; the using blocks close the connection
        /// even when the command fails, and the catch only rethrows with the original stack trace.
        /// </summary>
        public void FunPubVoidInsertUser()
        {

            string strSQLQuery;

            try
            {
                //creating mysql connection with connection string
                using (MySqlConnection con = new MySqlConnection(connectionString))
                {
                    con.Open();
                    using (MySqlCommand cmd = new MySqlCommand())
                    {
                        strSQLQuery = "INSERT INTO USERDETAILS (LOGINID,PASSWORD,NAME,Role_ID,IsActive,UsrReq,CreatedDate) VALUES (@LOGINID,@PASSWORD,@NAME,@Role_ID,@IsActive,@UsrReq,@CreatedDate)";
                        cmd.CommandText = strSQLQuery;
                        cmd.Connection = con;
                        cmd.Parameters.AddWithValue("@LOGINID", PropPubStrLoginId);
                        // Encrypted with the same helper and key argument that the XML methods use
                        // for their Password attribute.
                        cmd.Parameters.AddWithValue("@PASSWORD", EncryptDecrypt.Encrypt(PropPubStrPassword, "ENCRYPTION_KEY_PLACEHOLDER"));
                        cmd.Parameters.AddWithValue("@NAME", PropPubStrName);
                        // Role and active state come from the int properties Role_ID and IsActive,
                        // not from PropPubIntRoleId or PropPubBoolIsActive, so callers must set
                        // these two before inserting.
                        cmd.Parameters.AddWithValue("@Role_ID", Role_ID);
                        cmd.Parameters.AddWithValue("@IsActive", IsActive);
                        // UsrReq is always written as 0 here, whatever the UsrReq property holds,
                        // and CreatedDate takes the local clock time.
                        cmd.Parameters.AddWithValue("@UsrReq", 0);
                        cmd.Parameters.AddWithValue("@CreatedDate", DateTime.Now);
                        cmd.ExecuteNonQuery();
                    }
                  
                }
               
            }
         
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Finds the first direct Row under Document whose UserId text equals UserId.ToString(), so
        /// 7 matches "7" but not "007". With no match, First throws and nothing is saved. Only
        /// Name, EmailId, RoleId, Status and CategoryId are replaced; LoginId, Password, QuestionId
        /// and Answer keep their stored values.
        /// </summary>
        public void FunPubVoidUpdateUser(int UserId)
        {
              XDocument xDoc;

            xDoc = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
            XElement xUser = xDoc.Element("Document").Elements("Row").Where(xRow => xRow.Attribute("UserId").Value == UserId.ToString()).First<XElement>();
            xUser.SetAttributeValue("Name", PropPubStrName);
            xUser.SetAttributeValue("EmailId", PropPubStrEmail);
            xUser.SetAttributeValue("RoleId", PropPubIntRoleId);
            // The bool is written in its XML form, which Convert.ToBoolean in the select methods
            // parses back.
            xUser.SetAttributeValue("Status", PropPubBoolIsActive);
            xUser.SetAttributeValue("CategoryId", PropPubIntCategoryId);
            xDoc.Save(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");

        }

        /// <summary>
        /// Sets a new password for the row with this exact LoginId. Any failure, such as a missing
        /// file, no matching row, or a null Password that breaks on Trim, is caught and reported as
        /// false with the file left as it was.
        /// </summary>
        public bool FunPubBoolUpdatePassword(string Password, string LoginId)
        {
            XDocument xDoc;
            try
            {
                xDoc = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
                XElement xUser = xDoc.Element("Document").Elements("Row").Where(xRow => xRow.Attribute("LoginId").Value == LoginId).First<XElement>();
                // Surrounding spaces are trimmed before encryption, so " abc " is stored as the
                // encrypted form of "abc".
                xUser.SetAttributeValue("Password", EncryptDecrypt.Encrypt(Password.Trim(), "ENCRYPTION_KEY_PLACEHOLDER"));
                xDoc.Save(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
                return true;
            }
            catch
            {
                return false;
            }
        }



        /// <summary>
        /// The file is read when the method is called, but the Select is deferred. Rows are turned
        /// into objects each time the result is enumerated, from that same loaded snapshot, and a
        /// missing attribute or bad number only throws at that point.
        /// </summary>
        public IEnumerable<ClsUserModel> FunPubEnLiSelectUser()
        {
            XDocument xDoc = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
            IEnumerable<ClsUserModel> Query = xDoc.Descendants("Row").Select(Usr => new ClsUserModel
            {
                PropPubIntUserId = Convert.ToInt32(Usr.Attribute("UserId").Value),
                PropPubStrName = Usr.Attribute("Name").Value,
                PropPubStrEmail = Usr.Attribute("EmailId").Value,
                PropPubIntRoleId = int.Parse(Usr.Attribute("RoleId").Value),
                PropPubStrLoginId = Usr.Attribute("LoginId").Value,
                PropPubStrPassword = Usr.Attribute("Password").Value,
                PropPubIntQuestionId= int.Parse(Usr.Attribute("QuestionId").Value),
                PropPubStrAnswer = Usr.Attribute("Answer").Value,
                PropPubBoolIsActive = Convert.ToBoolean(Usr.Attribute("Status").Value),
                PropPubIntCategoryId = int.Parse(Usr.Attribute("CategoryId").Value)
            });

            return Query;
        }

        /// <summary>
        /// Matches UserId as exact text and requires every mapped attribute to be present. With no
        /// match, First throws InvalidOperationException instead of returning null.
        /// </summary>
        public ClsUserModel FunPubSelectUserByUserId(string Id)
        {
            XDocument xDoc = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
            ClsUserModel objUser = xDoc.Descendants("Row").Where(Usr => Usr.Attribute("UserId").Value == Id).Select(Usr => new ClsUserModel
                                                            {
                                                                PropPubIntUserId = Convert.ToInt32(Usr.Attribute("UserId").Value),
                                                                PropPubStrName = Usr.Attribute("Name").Value,
                                                                PropPubStrEmail = Usr.Attribute("EmailId").Value,
                                                                PropPubIntRoleId = int.Parse(Usr.Attribute("RoleId").Value),
                                                                PropPubStrLoginId = Usr.Attribute("LoginId").Value,
                                                                PropPubStrPassword = Usr.Attribute("Password").Value,
                                                                PropPubIntQuestionId = int.Parse(Usr.Attribute("QuestionId").Value),
                                                                PropPubStrAnswer = Usr.Attribute("Answer").Value,
                                                                PropPubIntCategoryId = int.Parse(Usr.Attribute("CategoryId").Value),
                                                                PropPubBoolIsActive = Convert.ToBoolean(Usr.Attribute("Status").Value)
                                                            }).First();
            return objUser;
        }

        /// <summary>
        /// Only the role, category and question ids are filled from the matching row; every other
        /// property stays at its default (null strings, zero, false). It throws when no row has
        /// this LoginId.
        /// </summary>
        public ClsUserModel FunPubSelectUserByLoginId(string ParamLoginId)
        {
            XDocument xDoc = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
            ClsUserModel objUser = xDoc.Descendants("Row").Where(Usr => Usr.Attribute("LoginId").Value == ParamLoginId).Select(Usr => new ClsUserModel
            {
                PropPubIntRoleId = int.Parse(Usr.Attribute("RoleId").Value),
                PropPubIntCategoryId = int.Parse(Usr.Attribute("CategoryId").Value),
                PropPubIntQuestionId = int.Parse(Usr.Attribute("QuestionId").Value)
            }).First();
            return objUser;
        }

        /// <summary>
        /// A null login id returns null without touching the file, while a non-null id with no
        /// matching row throws from First.
        /// </summary>
        public string FunPubSelectUserNameByLoginId(string ParamLoginId)
        {
            if (ParamLoginId != null)
            {
                XDocument xDoc = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
                ClsUserModel objUser = xDoc.Descendants("Row").Where(Usr => Usr.Attribute("LoginId").Value == ParamLoginId).Select(Usr => new ClsUserModel
                {
                    PropPubStrName = Usr.Attribute("Name").Value
                }).First();
                return objUser.PropPubStrName;
            }
            return null;
          
        }


        /// <summary>
        /// Counts MySQL rows with this login id and reports whether at least one exists;
        /// IntLocUserId does not take part in the query.
        /// </summary>
        public bool FunPubIsUserAlreadyExists(string StrLocLoginId, int IntLocUserId)
        {
            try
            {
                //creating mysql connection with connection string
                using (MySqlConnection con = new MySqlConnection(connectionString))
                {
                    con.Open();

                    string query = "SELECT COUNT(*) FROM UserDetails WHERE LOGINID = @LNID";
                    
                    using (MySqlCommand cmd = new MySqlCommand(query, con))
                    {
                        cmd.Parameters.AddWithValue("@LNID",StrLocLoginId);
                      
                        // ExecuteScalar returns COUNT(*) as an object, and Convert.ToInt32 turns
                        // it into an int before the comparison.
                        int count = Convert.ToInt32(cmd.ExecuteScalar());
                        // Equivalent to count >= 1; for example, a count of 2 still returns true.
                        if (!(count<1))
                        {
                            return true;
                        }
                        else
                            return false;

                    }

                 }

            }

            catch (Exception ex)
            {
                throw;

            }
            finally
            {
            }

        }

        /// <summary>
        /// Excludes the row whose User_Unq_ID is given, so a user can keep their own login while
        /// being edited. For example, user 5 keeping login "abc" counts 0 and gets false, while
        /// another row already holding "abc" counts 1 and gets true.
        /// </summary>
        public bool UserAlreadyExists(string StrLocLoginId, int User_Unq_ID)
        {
            try
            {
                //creating mysql connection with connection string
                using (MySqlConnection con = new MySqlConnection(connectionString))
                {
                    con.Open();

                    string query = "SELECT COUNT(*) FROM UserDetails WHERE User_Unq_ID != @User_Unq_ID and LOGINID = @LNID";
                    
                    using (MySqlCommand cmd = new MySqlCommand(query, con))
                    {
                        cmd.Parameters.AddWithValue("@LNID", StrLocLoginId);
                        cmd.Parameters.AddWithValue("@User_Unq_ID", User_Unq_ID);
                        int count = Convert.ToInt32(cmd.ExecuteScalar());
                        if (!(count < 1))
                        {
                            return true;
                        }
                        else
                            return false;

                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                
            }
        }


        /// <summary>
        /// Takes the new password from PropPubStrPassword rather than a parameter, so it must be
        /// set first. Besides replacing the encrypted password, it resets QuestionId to 0 and
        /// Answer to an empty string. Any exception, including a null password, makes it return
        /// false without saving.
        /// </summary>
        public bool FunPubBoolUpdatePassword(string LoginId)
        {
            XDocument xDoc;
            try
            {
                xDoc = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
                XElement xUser = xDoc.Element("Document").Elements("Row").Where(xRow => xRow.Attribute("LoginId").Value == LoginId).First<XElement>();
                xUser.SetAttributeValue("Password", EncryptDecrypt.Encrypt(PropPubStrPassword.Trim(), "ENCRYPTION_KEY_PLACEHOLDER"));
                xUser.SetAttributeValue("QuestionId", 0);
                xUser.SetAttributeValue("Answer", "");
                xDoc.Save(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "XML_User.xml");
                return true;
            }
            catch
            {
                return false;
            }
        }



        /// <summary>
        /// Separate from _int_Role_ID and PropPubIntRoleId; only the MySQL insert reads this value.
        /// </summary>
        int int_Role_ID;
        public int Role_ID
        {
            get
            { return int_Role_ID; }
            set
            { int_Role_ID = value; }
        }

        /// <summary>
        /// An int used as the IsActive column value on insert, independent of the bool
        /// PropPubBoolIsActive that the XML methods store.
        /// </summary>
        int int_IsActive;
        public int IsActive
        {
            get
            { return int_IsActive; }
            set
            { int_IsActive = value; }
        }

        /// <summary>
        /// Held on the instance only; the insert writes a literal 0 for UsrReq instead of reading
        /// this property.
        /// </summary>
        int int_UsrReq;
        public int UsrReq
        {
            get
            { return int_UsrReq; }
            set
            { int_UsrReq = value; }
        }
    }
}
