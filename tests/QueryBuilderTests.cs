using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace FATCA_Return.Tests
{
    public class QueryBuilderTests
    {
        [Fact]
        public void RunsATypedQueryAndReportsABadOne()
        {
            using (FrmQueryBuilder frm = new FrmQueryBuilder())
            {
                frm.Show();
                TestUtil.Field<TextBox>(frm, "tbQuery").Text = "SELECT ReturnName FROM RETURNDTL ORDER BY ReturnID";
                TestUtil.Call(frm, "btnExecuteQuery_Click", null, EventArgs.Empty);
                DataTable dt = (DataTable)TestUtil.Field<DataGridView>(frm, "dgvQueryResult").DataSource;
                Assert.Equal(new[] { "FATCA IRS", "FATCA CRS" }, dt.AsEnumerable().Select(r => r[0].ToString()).ToArray());

                TestUtil.Field<TextBox>(frm, "tbQuery").Text = "SELECT FROM";
                Assert.Contains("Please Check Query Syntax", TestUtil.Answering(() => TestUtil.Call(frm, "btnExecuteQuery_Click", null, EventArgs.Empty)).Single());
            }
        }
    
        [Fact]
        public void SavesThenUpdatesANamedQueryInTheFileThatGenerationReads()
        {
            string strFile = "Data/1001/XML_Query.xml", strKept = File.ReadAllText(strFile), strName = "Query " + Guid.NewGuid();
            try
            {
                using (FrmQueryBuilder frm = new FrmQueryBuilder())
                {
                    frm.Show();
                    TestUtil.Field<TextBox>(frm, "tbQuery").Text = "SELECT ReturnID FROM RETURNDTL";
                    TestUtil.Call(frm, "btnExecuteQuery_Click", null, EventArgs.Empty);
                    TestUtil.Field<TextBox>(frm, "txtQueryName").Text = strName;
                    Assert.Equal("Query Saved Successfully", TestUtil.Answering(() => TestUtil.Call(frm, "button1_Click", null, EventArgs.Empty)).Single());
                }
                using (FrmQueryBuilder frm = new FrmQueryBuilder())
                {
                    frm.Show();
                    ComboBox cbQueryName = TestUtil.Field<ComboBox>(frm, "cbQueryName");
                    TestUtil.Call(frm, "lblEditQuery_Click", null, EventArgs.Empty);
                    cbQueryName.SelectedIndex = cbQueryName.FindStringExact(strName);
                    Assert.Equal("SELECT ReturnID FROM RETURNDTL", TestUtil.Field<TextBox>(frm, "tbQuery").Text);
                    TestUtil.Field<TextBox>(frm, "tbQuery").Text = "SELECT ReturnName FROM RETURNDTL";
                    TestUtil.Call(frm, "btnExecuteQuery_Click", null, EventArgs.Empty);
                    Assert.Equal("Query Updated Successfully", TestUtil.Answering(() => TestUtil.Call(frm, "button1_Click", null, EventArgs.Empty)).Single());
                }
                Assert.Equal("SELECT ReturnName FROM RETURNDTL", new ClsQuerries("1001").FunPubSelectAll().Single(q => q.PropPubStrQueryName == strName).PropPubStrQuery);
            }
            finally
            {
                File.WriteAllText(strFile, strKept);
            }
        }
    }
}
