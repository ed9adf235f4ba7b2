using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FATCA_Return.Tests
{
    // Reaches the designer's private controls and handlers, and reads the database, as a user's
    // screen would.
    static class TestUtil
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        // The test host gives its folder without the closing separator that the program's own
        // folder has, and that the paths of the generators and renderers count on.
        public static void EndBaseDirectoryWithSeparator()
        {
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", All).GetValue(AppDomain.CurrentDomain);
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        }

        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, All).GetValue(obj);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, All).Invoke(obj, args);
        }

        // Runs the action and closes each message box that it shows, as a user's OK would,
        // returning their texts (Mono's message box keeps its text in msgbox_text).
        public static List<string> Answering(Action action)
        {
            List<string> lstShown = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    lstShown.Add(Field<string>(frm, "msgbox_text"));
                    frm.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            return lstShown;
        }

        public static DataTable Query(string sql)
        {
            DataTable dt = new DataTable();
            new MySqlDataAdapter(sql, System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"]).Fill(dt);
            return dt;
        }
    }
}
