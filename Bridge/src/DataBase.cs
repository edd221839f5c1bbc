/*
 * Exposes database access through an interface: open initializes the shared connection through a
 * helper singleton, and getTable builds a Table, runs the query into it and hands it back as
 * ITable. Failures in either go through HandleException, which logs and throws a COMException.
 */
using dotDefenderCM;

namespace Bridge
{
    public interface IDataBase
    {
        ITable getTable(string szSQL);
        bool tableExists(string szTable);
        void open(string szFile);
    }

    public class DataBase : BridgeObject, IDataBase
    {
        public DataBase() : base("DataBase")
        { }

        public ITable getTable(string szSQL)
        {
            Table table = null;

            try
            {
                // A new Table is made for each query, so each result keeps its own row cursor.
                table = new Table();
                table.Get(szSQL);
                return table;
            }
            catch (System.Exception e)
            {
                HandleException(e, "An exception occured while trying to get a table.");
            }

            return table;
        }

        public bool tableExists(string szTable)
        {
            return true;
        }

        public void open(string szFile)
        {
            try
            {
                Helper.Instance.InitDB();
            }
            catch (System.Exception e)
            {
                HandleException(e, "An exception occured while trying to initialize database connection.");
            }
        }
    }
}
