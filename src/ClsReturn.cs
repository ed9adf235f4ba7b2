/*
 * Loads active return definitions from the RETURNDTL table of a MySQL database whose connection
 * string is the "MySqlConnStr" app setting. ClsReturn is both the data holder and its own data
 * access. A caller creates an instance and calls a select method. That method opens a fresh
 * connection, fills a DataTable and closes it, then either hands back the table or maps rows to
 * new ClsReturn objects holding only id and name. No connection or result is shared between calls.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using MySql.Data.MySqlClient;


namespace FATCA_Return
{
    /// <summary>
    /// The select methods fill only PropPubIntId and PropPubStrName; every other property is left
    /// for callers to set.
    /// </summary>
    class ClsReturn
    {
        #region Properties

        private int _intId;
        public int PropPubIntId
        {
            get { return _intId; }
            set { _intId = value; }
        }

        private string _strName;
        public string PropPubStrName
        {
            get { return _strName; }
            set { _strName = value; }
        }

        private bool _boolIsActive;
        public bool PropPubBoolIsActive
        {
            get { return _boolIsActive; }
            set { _boolIsActive = value; }
        }

        private string _strQuery;
        public string propPubStrQuery
        {
            get { return _strQuery; }
            set { _strQuery = value; }
        }

        private bool _boolIsValidated;
        public bool PropPubBoolIsValidated
        {
            get { return _boolIsValidated; }
            set { _boolIsValidated = value; }
        }

        private bool _boolIsEncryptionReq;
        public bool PropPubBoolIsEncryptionReq
        {
            get { return _boolIsEncryptionReq; }
            set { _boolIsEncryptionReq = value; }
        }

        private string _InstanceNameSpace;
        public string PropPubStrInstanceNameSpace
        {
            get { return _InstanceNameSpace; }
            set { _InstanceNameSpace = value; }
        }

        private string _TaxonomyNameSpace;
        public string PropPubStrTaxonomyNameSpace
        {
            get { return _TaxonomyNameSpace; }
            set { _TaxonomyNameSpace = value; }
        }

        private string _XSDPath;
        public string PropPubStrXSDPath
        {
            get { return _XSDPath; }
            set { _XSDPath = value; }
        }

        private string _TLBPath;
        public string PropPubStrTLBPath
        {
            get { return _TLBPath; }
            set { _TLBPath = value; }
        }

        private string _TLBGLPath;
        public string PropPubStrTLBGLPath
        {
            get { return _TLBGLPath; }
            set { _TLBGLPath = value; }
        }

        private string _PostBackMode;
        public string PropPubStrPostBackMode
        {
            get { return _PostBackMode; }
            set { _PostBackMode = value; }
        }

        private int _intPeriodId;
        public int PropPubIntPeriodId
        {
            get { return _intPeriodId; }
            set { _intPeriodId = value; }
        }

        private string _strVersion;
        public string PropPubStrVersion
        {
            get { return _strVersion; }
            set { _strVersion = value; }
        }

        private string _strHref;
        public string PropPubStrHref
        {
            get { return _strHref; }
            set { _strHref = value; }
        }

        private string _PriDimDomLoadcriteria;
        public string PropPubStrPriDimDomLoadCriteria
        {
            get { return _PriDimDomLoadcriteria; }
            set { _PriDimDomLoadcriteria = value; }
        }

        #endregion

        #region SELECT ALL

        /// <summary>
        /// These are instance fields joining "RepositoryPath" and "XmlDataBasePath" with no
        /// separator added, so the settings are read for every ClsReturn created, including each
        /// one made by the row mapping below.
        /// </summary>
        private readonly string PriConstStrDataRepoPath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"];
        private readonly string PriConstStrReturnPath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + "Returns.xml";

        public IEnumerable<ClsReturn> FunPubSelectAll()
        {
            string conString = ConfigurationManager.AppSettings["MySqlConnStr"];
            MySqlConnection con = new MySqlConnection(conString);
            try
            {
                
                con.Open();
                string qryStr = "SELECT * FROM RETURNDTL WHERE ACTIVE = 1;";
                DataTable tableReturns = new DataTable();
                MySqlDataAdapter daReturns = new MySqlDataAdapter(qryStr, con);
                // Fill pulls all rows into memory before the connection closes, which is why the
                // deferred query below still works after this method returns.
                daReturns.Fill(tableReturns);
                con.Close();
                // Each enumeration creates new objects from the same in-memory table;
                // Convert.ToInt32 throws on a DBNull or non-numeric ReturnID, and that happens at
                // enumeration, outside this try block.
                var returnAvailable = from DataRow row in tableReturns.AsEnumerable()
                                      select new ClsReturn
                                      {
                                          PropPubIntId = Convert.ToInt32(row["ReturnID"]),
                                          PropPubStrName = row["ReturnName"].ToString(),
                                      };
                return returnAvailable;
            }
            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {
                // On success the connection is already closed; this check matters when Fill fails
                // after Open and the exception skips the Close above.
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Runs the same query as FunPubSelectAll but returns the raw table, so callers get every
        /// column rather than just id and name; an empty table means no active returns.
        /// </summary>
        public DataTable FunPubSelectAllDatable()
        {
            string conString = ConfigurationManager.AppSettings["MySqlConnStr"];
            MySqlConnection con = new MySqlConnection(conString);
            try
            {
                con.Open();
                string qryStr = "SELECT * FROM RETURNDTL WHERE ACTIVE = 1;";
                DataTable tableReturns = new DataTable();
                MySqlDataAdapter daReturns = new MySqlDataAdapter(qryStr, con);
                daReturns.Fill(tableReturns);
                con.Close();
                return tableReturns;
            }
            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
        }

        #endregion

        #region SELECT By Return Id

        /// <summary>
        /// There is no catch here, so connection and query errors reach the caller after the
        /// finally block closes the connection.
        /// </summary>
        public ClsReturn FunPubSelect(int ParamIntId)
        {
            string conString = ConfigurationManager.AppSettings["MySqlConnStr"];
            MySqlConnection con = new MySqlConnection(conString);
            DataTable tableReturns = new DataTable();
            try
            {
                con.Open();
                string qryStr = "SELECT * FROM RETURNDTL WHERE ACTIVE = 1 AND ReturnID = @ReturnID ;";
                MySqlCommand cmdReturn = new MySqlCommand(qryStr, con);
                cmdReturn.Parameters.AddWithValue("@ReturnID", ParamIntId);
                MySqlDataAdapter daReturns = new MySqlDataAdapter(cmdReturn);
                daReturns.Fill(tableReturns);
                con.Close();
            }
            finally
            {
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
            // An unknown or inactive id still yields a new object, with id 0 and a null name
            // rather than null, so callers must test the id or name to detect a miss.
            ClsReturn objReturn = new ClsReturn();
            if (tableReturns.Rows.Count > 0)
            {
                objReturn.PropPubIntId = ParamIntId;
                // Only the first row is read, and any further matches are ignored; the id comes
                // from the argument, not the row.
                objReturn.PropPubStrName = tableReturns.Rows[0]["ReturnName"].ToString();
            }

            return objReturn;
        }


        #endregion

    }
}
