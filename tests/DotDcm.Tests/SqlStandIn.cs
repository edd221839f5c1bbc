/*
 * Runs the SQL server built under stubs/SqlServer as a dotnet process on a free loopback port,
 * with a fresh data folder and the log schema script. The constructor blocks until the port
 * accepts TCP connections. ConnectionString and OpenDal give the tests the console's form of
 * connection string and an initialized DAL, and Dispose kills the process and deletes the folder.
 * The Database collection makes xUnit build one instance shared by every class in it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace DotDcm.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer, built with the tests) with dotnet on a free
    /// port and an empty data folder, and stops it.
    /// </summary>
    public sealed class SqlStandIn : IDisposable
    {
        public const string Login = "sa";
        public const string Password = "Dal-Test-1";
        private readonly Process process_;
        private readonly string data_;
        private readonly int port_;

        public SqlStandIn()
        {
            string root = Repository.Root;
            // Takes the newest SqlServer.dll found anywhere under bin, whatever build folder it
            // sits in.
            string dll = Directory.GetFiles(Path.Combine(root, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            port_ = Repository.FreePort();
            data_ = Path.Combine(Path.GetTempPath(), "sqlstandin-" + Guid.NewGuid().ToString("N"));
            // with the logger's log database (Bravinia.Logger/sql/LogManager.sql)
            ProcessStartInfo start = new ProcessStartInfo("dotnet", string.Format("\"{0}\" {1} \"{2}\" {3} {4} \"{5}\"", dll, port_, data_, Login, Password,
                Path.Combine(root, "Bravinia.Logger", "sql", "LogManager.sql")));
            // Output redirection requires UseShellExecute to be false.
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            process_ = Process.Start(start);
            // Polls every 200 ms; the filter catches failures only while i < 150, so the 151st
            // refused connection (after about 30 s of sleeps) propagates and the constructor
            // fails.
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port_)) { }
                    break;
                }
                catch (SocketException) when (i < 150)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public string Server
        {
            // This is SQL Server's "host,port" address form.
            get { return "127.0.0.1," + port_; }
        }

        /// <summary>As the console builds it (Main.BuildConnectionString), for a SQL login.</summary>
        public string ConnectionString(string password = Password)
        {
            // The password can be overridden to build a login the server refuses; Connection
            // timeout=3 makes a failed connection give up quickly.
            return "Server=127.0.0.1," + port_ + ";Database=dotDefenderCM;UID=" + Login + ";PWD=" + password + ";Trusted_Connection=False;Connection timeout=3";
        }

        /// <summary>The DAL opened on this server's database, created first when absent.</summary>
        public DotDcmDal.CMDal OpenDal()
        {
            DotDcmDal.CMDal dal = DotDcmDal.CMDal.Instance;
            dal.Init(ConnectionString());
            // If Init leaves the DAL uninitialized, the database is created and Init is run a
            // second time.
            if (!dal.Initialized)
            {
                dal.CreateDatabase();
                dal.Init(ConnectionString());
            }
            return dal;
        }

        public void Dispose()
        {
            // Waits for the process to exit before its data folder is deleted.
            process_.Kill();
            process_.WaitForExit();
            Directory.Delete(data_, true);
        }
    }

    /// <summary>
    /// xUnit builds SqlStandIn once for every class marked [Collection("Database")] and does not
    /// run those classes in parallel with one another.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<SqlStandIn>
    {
    }
}
