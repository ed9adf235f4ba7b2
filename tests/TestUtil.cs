using System.Data;
using System.Reflection;
using MySql.Data.MySqlClient;

namespace FATCA_Return.Tests
{
    // Reaches the designer's private controls and handlers, and reads the database, as a user's
    // screen would.
    static class TestUtil
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, All).GetValue(obj);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, All).Invoke(obj, args);
        }

        public static DataTable Query(string sql)
        {
            DataTable dt = new DataTable();
            new MySqlDataAdapter(sql, System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"]).Fill(dt);
            return dt;
        }
    }
}
