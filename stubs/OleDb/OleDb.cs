// Stand-in for System.Data.OleDb with the Excel provider (Microsoft.ACE.OLEDB.12.0), which does
// not exist here; Mono's own OleDbConnection throws in its constructor and its finalizer. Only the
// members that the code calls. The workbook named by Data Source is read through NPOI and answered
// as the provider does under HDR=NO and IMEX=1: columns F1, F2, ... counted from the range's first
// column, every cell as text, the first row as a data row. It understands
//   Select * FROM [Sheet$A1:C1]      (or [Sheet$] for the sheet's used range)
//   SELECT [S1$].F3 FROM ([S1$])
//   SELECT [S1$].F3,[S2$].F2 FROM (([S1$]) INNER JOIN [S2$] ON[S2$].F1 = [S1$].F1)
// and so on, each further sheet joined around the joins before it in one more pair of brackets,
// where a table may also be a range with a name of its own, as [S1$A2:C9] AS [S1$],
// and fails on any other statement, as the provider's parser would.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        IWorkbook book;

        /// <summary>
        /// The string is only parsed in Open here; the real connection parses it when it is set, so
        /// a malformed string fails in this constructor there.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        internal bool IsOpen
        {
            get { return book != null; }
        }

        /// <summary>
        /// Opening again just rereads the file here, where the real connection throws
        /// InvalidOperationException if it is already open.
        /// </summary>
        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            // The provider takes Windows paths: a backslash is a folder separator.
            string file = builder["Data Source"].ToString().Replace('\\', Path.DirectorySeparatorChar);
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                book = WorkbookFactory.Create(stream);
            }
        }

        public void Close()
        {
            book = null;
        }

        public void Dispose()
        {
            Close();
        }

        const string Table = @"\[(?<{0}>[^\]]+)\]";
        const string Alias = @"(?:\s+AS\s+\[(?<{0}>[^\]]+)\])?";
        static readonly Regex SelectAll = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+" + string.Format(Table, "t") + @"\s*$", RegexOptions.IgnoreCase);
        static readonly Regex SelectFrom = new Regex(@"^\s*SELECT\s+(?<cols>.+?)\s+FROM\s+(?<from>\(.*\))\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex Single = new Regex(@"^\(\s*" + string.Format(Table, "t") + string.Format(Alias, "a") + @"\s*\)$", RegexOptions.IgnoreCase);
        // The last sheet joined, around the joins before it (greedy, as a joined sheet holds no join).
        static readonly Regex Join = new Regex(@"^\((?<left>.+)\s+INNER\s+JOIN\s+" + string.Format(Table, "t") + string.Format(Alias, "a") + @"\s*ON\s*"
            + string.Format(Table, "l") + @"\.(?<lc>F\d+)\s*=\s*" + string.Format(Table, "r") + @"\.(?<rc>F\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex Column = new Regex(@"^\s*" + string.Format(Table, "t") + @"\.(?<c>F\d+)\s*$", RegexOptions.IgnoreCase);

        internal DataTable Query(string statement)
        {
            if (book == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            Match m = SelectAll.Match(statement);
            if (m.Success)
            {
                return Read(m.Groups["t"].Value);
            }
            m = SelectFrom.Match(statement);
            if (!m.Success)
            {
                throw new InvalidOperationException("Syntax error in query: " + statement);
            }
            Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
            List<Dictionary<DataTable, DataRow>> rows = From(m.Groups["from"].Value.Trim(), tables, statement);
            List<DataColumn> select = m.Groups["cols"].Value.Split(',').Select(c =>
            {
                Match mc = Column.Match(c);
                if (!mc.Success)
                {
                    throw new InvalidOperationException("Syntax error in query: " + statement);
                }
                return Find(tables, mc.Groups["t"].Value, mc.Groups["c"].Value);
            }).ToList();

            DataTable result = new DataTable();
            foreach (DataColumn col in select)
            {
                string name = result.Columns.Contains(col.ColumnName) ? col.Table.TableName + "." + col.ColumnName : col.ColumnName;
                result.Columns.Add(name, typeof(string));
            }
            foreach (Dictionary<DataTable, DataRow> row in rows)
            {
                result.Rows.Add(select.Select(c => row[c.Table][c]).ToArray());
            }
            return result;
        }

        // The rows of a FROM clause, each with one row of every sheet that the clause names.
        List<Dictionary<DataTable, DataRow>> From(string from, Dictionary<string, DataTable> tables, string statement)
        {
            Match m = Single.Match(from);
            if (!m.Success)
            {
                m = Join.Match(from);
            }
            if (!m.Success)
            {
                throw new InvalidOperationException("Syntax error in query: " + statement);
            }
            string name = m.Groups["a"].Success ? m.Groups["a"].Value : m.Groups["t"].Value;
            DataTable dt = tables[name] = Read(m.Groups["t"].Value);
            dt.TableName = name;
            if (!m.Groups["left"].Success)
            {
                return dt.Rows.Cast<DataRow>().Select(r => new Dictionary<DataTable, DataRow> { { dt, r } }).ToList();
            }
            List<Dictionary<DataTable, DataRow>> left = From(m.Groups["left"].Value.Trim(), tables, statement);
            DataColumn l = Find(tables, m.Groups["l"].Value, m.Groups["lc"].Value);
            DataColumn r = Find(tables, m.Groups["r"].Value, m.Groups["rc"].Value);
            if ((l.Table == dt) == (r.Table == dt))
            {
                throw new InvalidOperationException("Join expression not supported: " + statement);
            }
            DataColumn key = l.Table == dt ? l : r;
            DataColumn other = l.Table == dt ? r : l;
            List<Dictionary<DataTable, DataRow>> result = new List<Dictionary<DataTable, DataRow>>();
            foreach (Dictionary<DataTable, DataRow> row1 in left)
            {
                foreach (DataRow row2 in dt.Rows)
                {
                    DataRow row = row1[other.Table];
                    // Text compares without case, and an empty cell matches nothing.
                    if (row.IsNull(other) || row2.IsNull(key) || !string.Equals((string)row[other], (string)row2[key], StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    result.Add(new Dictionary<DataTable, DataRow>(row1) { { dt, row2 } });
                }
            }
            return result;
        }

        static DataColumn Find(Dictionary<string, DataTable> tables, string table, string column)
        {
            DataTable dt;
            if (!tables.TryGetValue(table, out dt) || !dt.Columns.Contains(column))
            {
                throw new InvalidOperationException("No value given for one or more required parameters: [" + table + "]." + column);
            }
            return dt.Columns[column];
        }

        // "Sheet$" is the sheet's used range, "Sheet$A1:C1" that range of the sheet.
        DataTable Read(string table)
        {
            int split = table.LastIndexOf('$');
            ISheet sheet = split < 0 ? null : book.GetSheet(table.Substring(0, split));
            if (sheet == null)
            {
                throw new InvalidOperationException("The Microsoft Access database engine could not find the object '" + table + "'.");
            }
            int firstRow, lastRow, firstCol, lastCol;
            string range = table.Substring(split + 1);
            if (range == "")
            {
                firstRow = sheet.FirstRowNum;
                lastRow = sheet.LastRowNum;
                IEnumerable<IRow> rows = Enumerable.Range(firstRow, lastRow - firstRow + 1).Select(sheet.GetRow).Where(r => r != null && r.LastCellNum > 0);
                firstCol = rows.Select(r => (int)r.FirstCellNum).DefaultIfEmpty(0).Min();
                lastCol = rows.Select(r => r.LastCellNum - 1).DefaultIfEmpty(0).Max();
            }
            else
            {
                CellRangeAddress address = CellRangeAddress.ValueOf(range);
                firstRow = address.FirstRow;
                lastRow = Math.Min(address.LastRow, sheet.LastRowNum);
                firstCol = address.FirstColumn;
                lastCol = address.LastColumn;
            }

            DataTable dt = new DataTable(table);
            for (int c = firstCol; c <= lastCol; c++)
            {
                dt.Columns.Add("F" + (c - firstCol + 1), typeof(string));
            }
            for (int r = firstRow; r <= lastRow; r++)
            {
                IRow row = sheet.GetRow(r);
                DataRow dr = dt.NewRow();
                for (int c = firstCol; c <= lastCol; c++)
                {
                    string text = Text(row == null ? null : row.GetCell(c));
                    dr[c - firstCol] = text == null ? (object)DBNull.Value : text;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        static string Text(ICell cell)
        {
            if (cell == null)
            {
                return null;
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.String:
                    return cell.StringCellValue == "" ? null : cell.StringCellValue;
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        DateTime date = cell.DateCellValue;
                        return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                    return cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
                case CellType.Boolean:
                    return cell.BooleanCellValue ? "TRUE" : "FALSE";
                default:
                    return null;
            }
        }
    }

    public class OleDbCommand
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }

        /// <summary>
        /// The whole result is read into memory before the reader is returned, unlike the real
        /// command's forward-only reader; a null Connection gives a NullReferenceException here,
        /// where the real command throws InvalidOperationException.
        /// </summary>
        public IDataReader ExecuteReader()
        {
            return new DataTableReader(Connection.Query(CommandText));
        }
    }

    public class OleDbDataAdapter
    {
        OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            command = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            command = new OleDbCommand(selectCommandText, new OleDbConnection(selectConnectionString));
        }

        // Columns are matched by name and missing ones added; rows are appended.
        public int Fill(DataTable dataTable)
        {
            DataTable result = Query();
            AddColumns(dataTable, result);
            foreach (DataRow row in result.Rows)
            {
                DataRow dr = dataTable.NewRow();
                foreach (DataColumn col in result.Columns)
                {
                    dr[col.ColumnName] = row[col];
                }
                dataTable.Rows.Add(dr);
            }
            return result.Rows.Count;
        }

        /// <summary>
        /// schemaType is ignored and only missing columns are added, all typed as string.
        /// </summary>
        public DataTable FillSchema(DataTable dataTable, SchemaType schemaType)
        {
            AddColumns(dataTable, Query());
            return dataTable;
        }

        static void AddColumns(DataTable dataTable, DataTable result)
        {
            foreach (DataColumn col in result.Columns)
            {
                if (!dataTable.Columns.Contains(col.ColumnName))
                {
                    dataTable.Columns.Add(col.ColumnName, typeof(string));
                }
            }
        }

        // Like the provider's adapter, it opens a closed connection for the call and closes it again.
        DataTable Query()
        {
            if (command.Connection.IsOpen)
            {
                return command.Connection.Query(command.CommandText);
            }
            command.Connection.Open();
            try
            {
                return command.Connection.Query(command.CommandText);
            }
            finally
            {
                command.Connection.Close();
            }
        }
    }
}
