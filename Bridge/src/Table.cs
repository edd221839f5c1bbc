/*
 * Wraps one query result as a table with a row cursor: Get runs the SQL and stores the resulting
 * DataTable, setRow picks the current row, and the field getters read from that row. Get must run
 * before any other member, since they all read the stored DataTable. Errors in the counts and
 * typed getters are logged and rethrown as COMException.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace Bridge
{
    public interface ITable
    {
        int numRows();
        string getStringField(string szField, string szNullValue);
        void setRow(int nRow);
        int getIntField(string szField, int nNullValue);
        int numFields();
        string fieldValue(int nField);
    }

    internal class Table : BridgeObject, ITable
    {
        private DataTable dataTable;
        /// <summary>
        /// Index of the current row; starts at 0 and changes only through setRow.
        /// </summary>
        private int row;

        public Table() : base("Table")
        { }

        public int numRows()
        {
            int numberOfRows = 0;

            try
            {
                numberOfRows = dataTable.Rows.Count;
            }
            catch (System.Exception e)
            {
                HandleException(e, "An exception occured while trying to get number of rows in the table.");
            }

            return numberOfRows;
        }

        public string getStringField(string szField, string szNullValue)
        {
            string str = szNullValue;

            try
            {
                var value = dataTable.Rows[row][szField];
                // A database null yields szNullValue rather than an empty string.
                if (DBNull.Value != value)
                {
                    str = value.ToString();
                }
            }
            catch (System.Exception e)
            {
                HandleException(e, string.Format("An exception occured while trying to get string field {0}.", szField));
            }

            return str;
        }

        public void setRow(int nRow)
        {
            // Checks against the live row count, so on an empty table every value throws
            // ArgumentOutOfRangeException.
            if (nRow > -1 && nRow < numRows())
            {
                row = nRow;
            }
            else
            {
                throw new ArgumentOutOfRangeException("nRow");
            }
        }

        public int getIntField(string szField, int nNullValue)
        {
            int intVal = nNullValue;

            try
            {
                var value = dataTable.Rows[row][szField];
                if (DBNull.Value != value)
                {
                    // Convert.ToInt32 accepts any convertible value, so a text column holding "42"
                    // returns 42.
                    intVal = Convert.ToInt32(value);
                }
            }
            catch (System.Exception e)
            {
                HandleException(e, string.Format("An exception occured while trying to get integer field {0}.", szField));
            }

            return intVal;
        }

        public int numFields()
        {
            int numberOfFields = 0;

            try
            {
                numberOfFields = dataTable.Columns.Count;
            }
            catch (System.Exception e)
            {
                HandleException(e, "An exception occured while trying to get number of fields.");
            }

            return numberOfFields;
        }

        public string fieldValue(int nField)
        {
            // Reads by column position from the current row; a database null gives the empty
            // string from DBNull.ToString.
            return dataTable.Rows[row][nField].ToString();
        }

        public void Get(string sql)
        {
            var rgxLimitClause = new Regex(@"limit\s+(\d+)\s*,\s*(\d+)", RegexOptions.IgnoreCase);
            // Double quotes become single quotes, and any ", rowid" column, matched
            // case-insensitively, is dropped before the query runs.
            string safeSql = sql.Replace('"', '\'');
            safeSql = Regex.Replace(safeSql, ", rowid", string.Empty, RegexOptions.IgnoreCase);

            var m = rgxLimitClause.Match(safeSql);
            int skip = 0;
            if (m.Success && 3 == m.Groups.Count)
            {
                int start = Convert.ToInt32(m.Groups[1].Value);
                int size = Convert.ToInt32(m.Groups[2].Value);
                safeSql = rgxLimitClause.Replace(safeSql, string.Empty);
                // The LIMIT start, size form becomes SELECT TOP start+size; for example LIMIT 20,
                // 10 becomes SELECT TOP 30 and skip is 20.
                safeSql = Regex.Replace(safeSql, "SELECT ", string.Format("SELECT TOP {0} ", start + size), RegexOptions.IgnoreCase);
                skip = start;
            }

            dataTable = DotDcmDal.CMDal.Instance.ExecuteSqlDataTable(safeSql);
            // Drops the first skip rows, stopping early if the result runs out, so LIMIT 20, 10
            // leaves rows 21 to 30.
            for (int i = 0; i < skip && dataTable.Rows.Count > 0; i++)
            {
                dataTable.Rows.RemoveAt(0);
            }
        }
    }
}
