/*
 * Two xunit tests drive the program's own code: one opens the generate screen and reads the
 * display texts of its private return list by reflection, the other logs a freshly thrown
 * exception and counts the matching TBLLOG rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FATCA_Return.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void GenerateScreenListsTheReturns()
        {
            using (FrmGenerateInstance frm = new FrmGenerateInstance())
            {
                frm.Show();
                ComboBox cb = TestUtil.Field<ComboBox>(frm, "cbReturn");
                // Items are compared by display text and in order, so a reordered, renamed or
                // extra return fails.
                Assert.Equal(new[] { "FATCA IRS", "FATCA CRS" }, cb.Items.Cast<object>().Select(i => cb.GetItemText(i)).ToArray());
            }
        }

        [Fact]
        public void LoggedErrorReachesTBLLOG()
        {
            // The Guid makes the message unique to this run, so rows left by earlier runs never
            // match.
            string strMark = "test error " + Guid.NewGuid();
            try
            {
                throw new InvalidOperationException(strMark);
            }
            catch (Exception ex)
            {
                new ClsLogger().fnLogErrorInDB(ex.Message, "ScreenTests", ex);
            }
            // Exactly one row must match, so a duplicate insert fails too.
            Assert.Equal(1, TestUtil.Query("SELECT * FROM TBLLOG WHERE ERROR_MESSAGE = '" + strMark + "' AND FUNCTION_NAME = 'ScreenTests'").Rows.Count);
        }
    }
}
