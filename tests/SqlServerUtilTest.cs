/*
 * Starts one python3 child process per fixture on a port found free, with a temporary data folder,
 * and waits for its first output line before anything connects. Setup creates an item table with
 * one row (pen, 1.5), which later tests read as id 1. All tests share the datasource string built
 * from user, password and database. Teardown clears the connection pools before killing the
 * process, then deletes the data folder. Tests that open their own connections close them through
 * using or CleanUp.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NUnit.Framework;
using Util;

namespace Tests
{
	/// <summary>
	/// Runs SqlServerUtil against the SQL Server stand-in stubs/tds_server.py on a free local port.
	/// </summary>
	public class SqlServerUtilTest
	{
		/// <summary>
		/// Child process kept so that teardown can kill it.
		/// </summary>
		private Process server;
		private string data;
		/// <summary>
		/// Connection string built by SqlServerUtil.GetDatasource and reused by every test.
		/// </summary>
		private string datasource;

		private static int FreePort()
		{
			// Port 0 asks the OS for any free port. Stopping the listener releases it again so
			// that the server script can bind it.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		[OneTimeSetUp]
		public void StartServer()
		{
			data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(data);
			int port = FreePort();
			string script = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../stubs/tds_server.py"));
			// Passes the script path, the port and the data folder as arguments, quoting the paths
			// in case they contain spaces.
			ProcessStartInfo start = new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"", script, port, data));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			server = Process.Start(start);
			// ReadLine blocks until the server prints its first line, so no connection is tried
			// before it reports "listening".
			StringAssert.StartsWith("listening", server.StandardOutput.ReadLine());
			datasource = SqlServerUtil.GetDatasource("127.0.0.1," + port, "user", "secret", "shop");
			using (SqlConnection connection = new SqlConnection(datasource))
			{
				connection.Open();
				new SqlCommand("CREATE TABLE item(id INTEGER PRIMARY KEY, name TEXT, price REAL)", connection).ExecuteNonQuery();
				new SqlCommand("INSERT INTO item(name, price) VALUES('pen', 1.5)", connection).ExecuteNonQuery();
			}
		}

		[OneTimeTearDown]
		public void StopServer()
		{
			// Closes pooled connections first, so none are left pointing at a process that is
			// about to die.
			SqlConnection.ClearAllPools();
			server.Kill();
			server.WaitForExit();
			Directory.Delete(data, true);
		}

		[Test]
		public void ConnectsAndTellsTheVersion()
		{
			Assert.IsTrue(SqlServerUtil.CanEstablishConnection(datasource));
			// A fresh free port has nothing listening on it, so the connection fails. Connect
			// Timeout=2 keeps the wait short.
			Assert.IsFalse(SqlServerUtil.CanEstablishConnection("server=127.0.0.1," + FreePort() + ";uid=u;pwd=p;database=d;Connect Timeout=2"));
			Assert.AreEqual(SqlServerUtil.Version._2005, SqlServerUtil.GetVersion(datasource));
			// Spaces after semicolons and a trailing semicolon must not change the detected
			// version.
			Assert.AreEqual(SqlServerUtil.Version._2005, SqlServerUtil.GetVersion(datasource.Replace(";", "; ") + ";"));
			// A datasource that cannot be reached yields NotSupported rather than an exception.
			Assert.AreEqual(SqlServerUtil.Version.NotSupported, SqlServerUtil.GetVersion("server=x"));
		}

		[Test]
		public void LoadsRowsValuesAndIdentities()
		{
			SqlConnection connection = new SqlConnection(datasource);
			connection.Open();
			try
			{
				// The NULL column must come back as DBNull.Value, not null.
				DataTable table = SqlServerUtil.LoadStatement("SELECT name, price, NULL AS note FROM item WHERE id = 1", connection);
				Assert.AreEqual("pen", DataTableUtil.GetString("name", table.Rows[0]));
				Assert.AreEqual(1.5, table.Rows[0]["price"]);
				Assert.AreEqual(DBNull.Value, table.Rows[0]["note"]);
				Assert.IsTrue(SqlServerUtil.Exists("SELECT 1 FROM item WHERE name = 'pen'", connection));
				Assert.IsFalse(SqlServerUtil.Exists("SELECT 1 FROM item WHERE name = 'none'", connection));
				// LoadStatement also runs an INSERT. GetIdentity on the same connection then
				// returns the id of the new row.
				SqlServerUtil.LoadStatement("INSERT INTO item(name, price) VALUES('ink', 3)", connection);
				int id = SqlServerUtil.GetIdentity(connection);
				Assert.AreEqual("ink", SqlServerUtil.LoadSingleValue("SELECT name FROM item WHERE id = " + id, connection));
			}
			finally
			{
				// CleanUp closes the connection, which the assertion after finally confirms.
				SqlServerUtil.CleanUp(connection);
			}
			Assert.AreEqual(ConnectionState.Closed, connection.State);
		}

		[Test]
		public void WorksInsideATransaction()
		{
			using (SqlConnection connection = new SqlConnection(datasource))
			{
				connection.Open();
				SqlTransaction transaction = connection.BeginTransaction();
				// The transaction must be passed to every call on this connection while it is
				// open.
				SqlServerUtil.LoadStatement("INSERT INTO item(name) VALUES('draft')", connection, transaction);
				int id = SqlServerUtil.GetIdentity(connection, transaction);
				Assert.AreEqual("draft", SqlServerUtil.LoadSingleValue("SELECT name FROM item WHERE id = " + id, connection, transaction));
				transaction.Rollback();
				// After rollback the inserted row is gone, so LoadSingleValue returns null.
				Assert.IsNull(SqlServerUtil.LoadSingleValue("SELECT name FROM item WHERE id = " + id, connection));
			}
		}

		[Test]
		public void OpensTheConnectionNamedInAConfigFile()
		{
			string file = Path.Combine(data, "db.config");
			File.WriteAllText(file, "<configuration><connectionStrings><add name=\"shop\" connectionString=\"" + datasource + "\" /></connectionStrings></configuration>");
			// GetSqlConnection looks the name up in the given config file and returns an already
			// opened connection.
			SqlConnection connection = SqlServerUtil.GetSqlConnection("shop", file);
			Assert.AreEqual(ConnectionState.Open, connection.State);
			SqlServerUtil.CleanUp(connection);
			Assert.Throws<ArgumentException>(() => SqlServerUtil.GetSqlConnection("unknown", file));
			// An empty name is refused with ArgumentException.
			Assert.Throws<ArgumentException>(() => SqlServerUtil.GetSqlConnection(""));
		}

		[Test]
		public void RejectsBadSqlAndMissingArguments()
		{
			using (SqlConnection connection = new SqlConnection(datasource))
			{
				connection.Open();
				// Misspelled SQL reaches the server and comes back as SqlException.
				Assert.Throws<SqlException>(() => SqlServerUtil.LoadStatement("SELEC nothing", connection));
				// A whitespace-only statement is refused locally with ArgumentException.
				Assert.Throws<ArgumentException>(() => SqlServerUtil.LoadStatement(" ", connection));
				Assert.Throws<ArgumentException>(() => SqlServerUtil.Exists("SELECT 1", null));
			}
		}

		[Test]
		public void BuildsAndReadsDatasources()
		{
			string windows = SqlServerUtil.GetDatasource("host", "db");
			// The two-argument form builds a Windows-authentication string with Integrated
			// Security.
			Assert.AreEqual("Data Source=host;Initial Catalog=db;Integrated Security=True", windows);
			Assert.IsTrue(SqlServerUtil.IsWindowsAuthentication(windows));
			Assert.IsFalse(SqlServerUtil.IsSqlServerAuthentication(windows));
			string sql = SqlServerUtil.GetDatasource("host", "u", "p", "db");
			Assert.AreEqual("server=host;uid=u;pwd=p;database=db", sql);
			Assert.IsTrue(SqlServerUtil.IsSqlServerAuthentication(sql));
			Assert.IsTrue(SqlServerUtil.IsValidDatasource(sql));
			// Without uid and pwd the datasource is not valid.
			Assert.IsFalse(SqlServerUtil.IsValidDatasource("server=host;database=db"));
			// Key lookup ignores case and spaces after separators, as the UID checks also show.
			Assert.AreEqual("db", SqlServerUtil.GetDatasourceValue("INITIAL CATALOG", windows));
			Assert.AreEqual("u", SqlServerUtil.GetDatasourceValue("UID", sql));
			Assert.AreEqual("u", SqlServerUtil.GetDatasourceValue("UID", "server=host; uid=u"));
			// An empty password gives an empty string instead of a partial datasource.
			Assert.AreEqual(string.Empty, SqlServerUtil.GetDatasource("host", "u", "", "db"));
		}
	}
}
