/*
 * Checks the DataBase bridge from end to end. Two servers are added through CMDal, the console's
 * registry connection string is pointed at the same database, and SQLite-style queries using LIMIT
 * offset, count are run through IDataBase. The results are then read back through ITable by row,
 * field name and index. A random prefix keeps the LIKE filters to this test's own servers.
 */
using System;
using System.Runtime.InteropServices;
using Bridge;
using DotDcmBusinessObjects;
using DotDcmDal;
using Xunit;

namespace DotDcm.Tests
{
    [Collection("Database")]
    public class BridgeTests
    {
        private readonly SqlStandIn sql_;

        public BridgeTests(SqlStandIn sql)
        {
            sql_ = sql;
        }

        [Fact]
        public void BridgeReturnsTheRowsOfATable()
        {
            // The database as the service makes it, with two servers, and the console's registry
            // connection string pointing at it, which DataBase.open reads.
            CMDal dal = sql_.OpenDal();
            // Six hex digits of a new GUID make the names unique for each run, so servers left in
            // the shared database by other tests never match the LIKE filter.
            string prefix = "Bridge " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Server first = new Server();
            first.Name = prefix + " 1";
            first.HostName = "bridge-1.test";
            dal.AddServer(first);
            Server second = new Server();
            second.Name = prefix + " 2";
            second.HostName = "bridge-2.test";
            dal.AddServer(second);
            // Has to run before db.open below, which reads the connection string this writes.
            ConsoleBehindChecks.UseDatabase(sql_);

            IDataBase db = new DataBase();
            db.open("");
            // SQLite style: double-quoted text and LIMIT offset, count
            ITable table = db.getTable("SELECT server_name, server_id FROM Servers WHERE server_name LIKE \"" + prefix + "%\" ORDER BY server_id LIMIT 0, 1");
            // Ordering by server_id and taking LIMIT 0, 1 keeps one of the two matches, the server
            // added first.
            Assert.Equal(1, table.numRows());
            Assert.Equal(2, table.numFields());
            table.setRow(0);
            // The same row is read by name as text and as an integer, then by column index through
            // fieldValue.
            Assert.Equal(first.Name, table.getStringField("server_name", null));
            Assert.Equal(first.Id, table.getIntField("server_id", -1));
            Assert.Equal(first.Name, table.fieldValue(0));
            // a later page: LIMIT with an offset
            table = db.getTable("SELECT server_name FROM Servers WHERE server_name LIKE \"" + prefix + "%\" ORDER BY server_id LIMIT 1, 1");
            Assert.Equal(1, table.numRows());
            table.setRow(0);
            Assert.Equal(second.Name, table.fieldValue(0));

            // A query the database rejects comes out of getTable as a COMException.
            Assert.Throws<COMException>(() => db.getTable("SELECT name FROM NoSuchTable"));
        }
    }
}
