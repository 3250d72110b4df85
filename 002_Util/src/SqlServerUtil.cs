#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

#endregion

namespace Util
{
	/// <summary>
	/// Provides convenience in accessing Microsoft .Net SQL Server Data Access Layer
	/// </summary>
	public class SqlServerUtil
	{
		/// <summary>
		/// Datasource for windows authentication
		/// </summary>
		public static string WINDOWS_AUTHENTICATION_DATA_SOURCE_KEY
			= "DATA SOURCE";

		/// <summary>
		/// Datasource for windows authentication
		/// </summary>
		public static string WINDOWS_AUTHENTICATION_INITIAL_CATALOG_KEY
			= "INITIAL CATALOG";

		/// <summary>
		/// Datasource for windows authentication
		/// </summary>
		public static string WINDOWS_AUTHENTICATION_INTEGRATED_SECURITY_KEY
			= "INTEGRATED SECURITY";

		/// <summary>
		/// Datasource for Sql Server authentication
		/// </summary>
		public static string SQL_SERVER_AUTHENTICATION_SERVER_KEY
			= "SERVER";

		/// <summary>
		/// Datasource for Sql Server authentication
		/// </summary>
		public static string SQL_SERVER_AUTHENTICATION_DATABASE_KEY
			= "DATABASE";

		/// <summary>
		/// Datasource for Sql Server authentication
		/// </summary>
		public static string SQL_SERVER_AUTHENTICATION_UID_KEY
			= "UID";

		/// <summary>
		/// Datasource for Sql Server authentication
		/// </summary>
		public static string SQL_SERVER_AUTHENTICATION_PASSWORD_KEY
			= "PWD";

		public const string ISO_8601_DATETIME_SQL_MANIPULATION =
			"convert(datetime, '{0}', 120)";

		

		public enum Version
		{
			NotSupported,
			_2000,
			_2005
		}

		/// <summary>
		/// Gets a datasource
		/// </summary>
		/// <param name="server">The server / machine name to get a datasource to</param>
		/// <param name="database">The database to get the datasource from</param>
		/// <returns>A datasource string</returns>
		public static string GetDatasource(string server, string database)
		{
			string result = string.Empty;

			if (! String.IsNullOrEmpty(server) && ! String.IsNullOrEmpty(database))
			{
				result = String.Format(
						"Data Source={0};Initial Catalog={1};Integrated Security=True",
						server, database);
			}

			return result;
		}

		/// <summary>
		/// Gets a datasource
		/// </summary>
		/// <param name="server">The server to get a datasource to</param>
		/// <param name="user">The user to connect to the database with</param>
		/// <param name="password">The password used to connect to the database</param>
		/// <param name="database">The database to connect to</param>
		/// <returns>A datasource string</returns>
		public static string GetDatasource(string server, string user,
			string password, string database)
		{
			string result = string.Empty;

			if (! string.IsNullOrEmpty(server) && 
				! string.IsNullOrEmpty(database) && ! string.IsNullOrEmpty(password) && 
				! string.IsNullOrEmpty(user))
			{
				result = String.Format("server={0};uid={1};pwd={2};database={3}", 
					server, user, password, database);
			}

			return result;
		}

		/// <summary>
		/// Gets a value from the datasource passed
		/// </summary>
		/// <param name="key">The datasource key to get the value from</param>
		/// <param name="datasource">A valid datasource, being any type of valid datasource
		/// such as (except for these values must be followed by "="): 
		/// <c>DATA SOURCE, INITIAL CATALOG, INTEGRATED SECURITY, SERVER, DATABASE, UID, PASSWORD</c>
		/// </param>
		public static string GetDatasourceValue(string key, string datasource)
		{
			string result = string.Empty;

			if (ValueUtil.IsNotEmptyOrDefault(key, datasource))
			{
				IDictionary<string, string> dictionary = StringUtil.
					GetDictionary(datasource, ';');

				if (dictionary != null)
				{
					foreach (string k in dictionary.Keys)
					{
						if (k.Trim().ToUpper().Equals(key.ToUpper()))
						{
							result = dictionary[k];
							break;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Checks if a datasource is valid or not
		/// </summary>
		/// <remarks>A valid string is either: #IsWindowsAuthentication() or 
		/// #IsSqlServerAuthentication() </remarks>
		/// <param name="datasource">The datasource to check</param>
		/// <returns>True if the datasource is valid, otherwise false</returns>
		public static bool IsValidDatasource(string datasource)
		{
			bool result = false;

			if (!String.IsNullOrEmpty(datasource))
			{
				result = IsWindowsAuthentication(datasource);

				if (! result)
				{
					result = IsSqlServerAuthentication(datasource);
				}
			}

			return result;
		}

		/// <summary>
		/// Loads a value calling DB.
		/// </summary>
		/// <param name="sql">The sql statement to execute. The query must be
		/// validated by the #Exists() method, before used</param>
		/// <param name="connection">The Connection object to be used</param>
		/// <returns>The value found or null if none found</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a sql
		/// error is encountered
		/// </exception>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a general
		/// error is encountered
		/// </exception>
		public static object LoadSingleValue(string sql, SqlConnection connection)
		{
			return SqlServerUtil.LoadSingleValue(sql, connection, null);
		}

		/// <summary>
		/// Loads a value calling DB.
		/// </summary>
		/// <param name="sql">The sql statement to execute. The query must be
		/// validated by the #Exists() method, before used</param>
		/// <param name="connection">The Connection object to be used</param>
		/// <param name="transaction">An optionally transaction that will add the statement the 
		/// called in this method to, if present</param>
		/// <returns>The value found or null if none found</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a sql
		/// error is encountered
		/// </exception>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a general
		/// error is encountered
		/// </exception>
		public static object LoadSingleValue(string sql, SqlConnection connection,
			SqlTransaction transaction)
		{
			object result = null;

			try
			{
				DataTable table = LoadStatement(sql, connection, transaction);

				if (table != null && table.Rows.Count > 0)
				{
					result = table.Rows[0][0];
				}
			}
			catch (SqlException)
			{
				throw;
			}
			catch (Exception)
			{
				throw;
			}

			return result;
		}

		/// <summary>
		/// Checks if a datasource string is for Windows authentication or not
		/// </summary>
		/// <param name="datasource">The datasource string to check</param>
		/// <returns>True if the datasource is for Windows authentication, otherwise
		/// false</returns>
		public static bool IsWindowsAuthentication(string datasource)
		{
			bool result = false;

			if (!String.IsNullOrEmpty(datasource))
			{
				List<string> valid = new List<string>();
				valid.Add(SqlServerUtil.WINDOWS_AUTHENTICATION_DATA_SOURCE_KEY);
				valid.Add(SqlServerUtil.WINDOWS_AUTHENTICATION_INITIAL_CATALOG_KEY);
				valid.Add(SqlServerUtil.WINDOWS_AUTHENTICATION_INTEGRATED_SECURITY_KEY);

				result = IsExistsAllValues(valid, datasource);
			}

			return result;
		}

		/// <summary>
		/// Checks if a datasource string is for SQL authentication or not
		/// </summary>
		/// <param name="datasource">The datasource string to check</param>
		/// <returns>True if the datasource is for SQL authentication, otherwise
		/// false</returns>
		public static bool IsSqlServerAuthentication(string datasource)
		{
			bool result = false;

			if (!String.IsNullOrEmpty(datasource))
			{
				List<string> valid = new List<string>();
				valid.Add(SqlServerUtil.SQL_SERVER_AUTHENTICATION_SERVER_KEY);
				valid.Add(SqlServerUtil.SQL_SERVER_AUTHENTICATION_UID_KEY);
				valid.Add(SqlServerUtil.SQL_SERVER_AUTHENTICATION_PASSWORD_KEY);
				valid.Add(SqlServerUtil.SQL_SERVER_AUTHENTICATION_DATABASE_KEY);

				result = IsExistsAllValues(valid, datasource);
			}

			return result;
		}

		/// <summary>
		/// Checks if all datasource parameters passed through the 'validValues'
		/// list are also part of the 'datasource' parameter
		/// </summary>
		/// <param name="validValues">The valid values that must be part of 'datasource'</param>
		/// <param name="datasource">The datasource to check</param>
		/// <returns>True if all value of 'validValues' are part of 'datasource', otherwise false</returns>
		private static bool IsExistsAllValues(List<string> validValues, string datasource)
		{
			bool result = false;

			if (!String.IsNullOrEmpty(datasource))
			{
				string[] options = datasource.Trim().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				if (validValues.Count == options.Length)
				{
					int no;
					for (no = 0; no < validValues.Count; no++)
					{
						string[] option = options[no].Split('=');

						if (!validValues.Contains(option[0].Trim().ToUpper()))
						{
							break;
						}
					}

					if (no == validValues.Count)
					{
						result = true;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Checks if a connection can be established with a datasource string
		/// </summary>
		/// <param name="datasource">The datasource to check</param>
		/// <returns>True if a connection can be established with the datasource passed;
		/// otherwise false</returns>
		public static bool CanEstablishConnection(string datasource)
		{
			bool result = false;

			if (!string.IsNullOrEmpty(datasource))
			{
				SqlConnection connection = new SqlConnection(datasource);

				try
				{
					connection.Open();
					connection.Close();
					result = true;
				}
				catch (Exception) { }
			}

			return result;
		}

		/// <summary>
		/// Gets the version of Microsoft SQL Server for the datasource passed
		/// </summary>
		/// <param name="datasource">The datasource to get the version for</param>
		/// <returns>The version found or Version.NotSupported if a version could
		/// not be found</returns>
		public static Version GetVersion(string datasource)
		{
			Version result = Version.NotSupported;

			if (ValueUtil.IsNotEmptyOrDefault(datasource))
			{
				bool isValid = SqlServerUtil.IsValidDatasource(datasource);

				if (isValid)
				{
					SqlConnection connection = new SqlConnection(datasource);

					try
					{
						connection.Open();

						string value = StringUtil.TrimBy(connection.ServerVersion, '0');

						if (value.StartsWith("9."))
						{
							result = Version._2005;
						}
						else if (value.StartsWith("8."))
						{
							result = Version._2000;
						}

						connection.Close();
					}
					catch (Exception e)
					{
						throw e;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Flushes connections
		/// </summary>
		/// <param name="reader">The reader to close</param>
		/// <param name="connection">The connection to close</param>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if the reader passed
		/// could not close</exception>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if the connection
		/// passed could not close</exception>
		public static void CleanUp(SqlDataReader reader, SqlConnection connection)
		{
			if (reader != null)
			{
				try
				{
					reader.Close();
				}
				catch { }
			}

			if (connection != null)
			{
				try
				{
					connection.Close();
				}
				catch { }
			}
		}

		/// <summary>
		/// Flushes connections
		/// </summary>
		/// <param name="connection">The connection to close</param>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if the connection
		/// passed could not close</exception>
		public static void CleanUp(SqlConnection connection)
		{
			CleanUp(null, connection);
		}

		/// <summary>
		/// Looks up a connection string from the config file, given the 'connectionKey'
		/// </summary>
		/// <param name="connectionKey">The key to search for in the config file</param>
		/// <param name="qConfigFile">An optional file the Databse queries are located in</param>
		/// <returns>A SqlConnection instance with an open connection, if found, otherwise null
		/// </returns>
		/// <exception cref="System.ArgumentException">Thrown if the 'connectionKey' is null or empty</exception>
		/// <exception cref="System.Configuration.ConfigurationErrorsException:
		/// Thrown if an error occured reading the config file(s)"/></exception>
		/// <exception cref="System.ArgumentException">Thrown if sql connection is empty</exception>
		/// <exception cref="System.Exception">Thrown if an error occured reading the 
		/// file [qConfigFile]</exception>
		public static SqlConnection GetSqlConnection(string connectionKey, string qConfigFile)
		{
			return GetSqlConnection(connectionKey, qConfigFile, false);
		}

		/// <summary>
		/// Looks up a connection string from the config file, given the 'connectionKey'
		/// </summary>
		/// <param name="connectionKey">The key to search for in the config file</param>
		/// <returns>A SqlConnection instance with an open connection, if found, otherwise null
		/// </returns>
		/// <exception cref="System.ArgumentException">Thrown if the 'connectionKey' is null or empty</exception>
		/// <exception cref="System.Configuration.ConfigurationErrorsException:
		/// Thrown if an error occured reading the config file(s)"/></exception>
		/// <exception cref="System.ArgumentException">Thrown if sql connection is empty</exception>
		public static SqlConnection GetSqlConnection(string connectionKey)
		{
			return GetSqlConnection(connectionKey, null, true);
		}

		/// <summary>
		/// Checks if a record is present in the database with the sql statement passed
		/// </summary>
		/// <param name="sql">The statement to check for record(s) with</param>
		/// <param name="connection">The Connection object to be used for the check</param>
		/// <returns>True if a record exists with the sql statement, otherwise false</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a sql
		/// error is encountered
		/// </exception>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a general
		/// error is encountered
		/// </exception>
		public static bool Exists(string sql, SqlConnection connection)
		{
			bool result = false;

			try
			{
				DataTable table = LoadStatement(sql, connection);

				result = (table != null && table.Rows.Count > 0);
			}
			catch (ArgumentException)
			{
				throw;
			}
			catch (SqlException)
			{
				throw;
			}
			catch (Exception)
			{
				throw;
			}

			return result;
		}

		/// <summary>
		/// Loads a database statement into a DataTable instance
		/// </summary>
		/// <param name="sql">The statement to execute</param>
		/// <param name="connection">The Connection object to be used</param>
		/// <returns>The first table of the DataSet instance realized by the
		/// execution the sql statement</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a sql
		/// error is encountered
		/// </exception>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a general
		/// error is encountered
		/// </exception>
		/// <exception cref="System.ArgumentException">Thrown if the parameter
		/// 'sql' was passed null or empty"
		/// </exception>
		public static DataTable LoadStatement(string sql, SqlConnection connection)
		{
			return LoadStatement(sql, connection, null);
		}

		/// <summary>
		/// Loads a database statement into a DataTable instance
		/// </summary>
		/// <param name="sql">The statement to execute</param>
		/// <param name="connection">The Connection object to be used</param>
		/// <param name="transaction">An optionally transaction that will add the statement the 
		/// called in this method to, if present</param>
		/// <returns>The first table of the DataSet instance realized by the
		/// execution the sql statement</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a sql
		/// error is encountered
		/// </exception>
		/// <exception cref="System.Data.SqlClient.SqlException">Thrown if a general
		/// error is encountered
		/// </exception>
		/// <exception cref="System.ArgumentException">Thrown if the parameter
		/// 'sql' was passed null or empty"
		/// </exception>
		public static DataTable LoadStatement(string sql, SqlConnection connection,
			SqlTransaction transaction)
		{
			DataTable hits = null;

			try
			{
				if (ValueUtil.IsEmptyOrDefaultAfterTrim(sql))
				{
					throw new ArgumentException("Parameter sql was passed null or empty");
				}

				if (connection == null)
				{
					throw new ArgumentException("SQLConnection was passed null");
				}

				SqlCommand command = null;

				if (transaction != null)
				{
					command = new SqlCommand(sql, connection, transaction);
				}
				else
				{
					command = new SqlCommand(sql, connection);
				}

				hits = new DataTable();
				using (command)
				using (SqlDataReader reader = command.ExecuteReader())
				{
					hits.Load(reader);
				}
			}
			catch (ArgumentException aEx)
			{
				throw aEx;
			}
			catch (SqlException sEx)
			{
				throw sEx;
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return hits;
		}

		/// <summary>
		/// Gets the last generated row identifier just after an INSERT operation has been
		/// loaded
		/// </summary>
		/// <param name="connection">The selected Connection instance</param>
		/// <param name="transaction">The active transaction instance, if present - otherwise
		/// leave null</param>
		/// <returns>The last generated identifier</returns>
		public static int GetIdentity(SqlConnection connection, SqlTransaction transaction)
		{
			int result = Int32.MinValue;

			try
			{
				result = Convert.ToInt32(SqlServerUtil.LoadSingleValue("SELECT @@identity",
					connection, transaction));
			}
			catch (Exception)
			{
				throw;
			}

			return result;
		}

		/// <summary>
		/// Gets the last generated row identifier just after an INSERT operation has been
		/// loaded
		/// </summary>
		/// <param name="connection">The selected Connection instance</param>
		/// <returns>The last generated identifier</returns>
		public static int GetIdentity(SqlConnection connection)
		{
			return SqlServerUtil.GetIdentity(connection, null);
		}

		/// <summary>
		/// Looks up a connection string from the config file, given the 'connectionKey'
		/// </summary>
		/// <param name="connectionKey">The key to search for in the config file</param>
		/// <param name="qConfigFile">An optional file the Databse queries are located in
		/// <param name="allowEmptyFile">The file the config file is empty</param>
		/// </param>
		/// <returns>A SqlConnection instance with an open connection, if found, otherwise null
		/// </returns>
		/// <exception cref="System.ArgumentException">Thrown if the 'connectionKey' is null or empty</exception>
		/// <exception cref="System.Configuration.ConfigurationErrorsException:
		/// Thrown if an error occured reading the config file(s)"/></exception>
		/// <exception cref="System.ArgumentException">Thrown if sql connection is empty</exception>
		/// <exception cref="System.Exception">Thrown if an error occured reading the 
		/// file [qConfigFile]</exception>
		private static SqlConnection GetSqlConnection(string connectionKey, string qConfigFile,
			bool allowEmptyFile)
		{
			SqlConnection result = null;
			ConnectionStringSettings settings = null;

			try
			{
				if (ValueUtil.IsEmptyOrDefault(connectionKey))
				{
					throw new ArgumentException("Parameter connectionKey was passed null or empty");
				}

				if (allowEmptyFile)
				{
					settings = ConfigurationUtil.GetConnectionStringSettings(connectionKey);
				}
				else
				{
					settings = ConfigurationUtil.GetConnectionStringSettings(connectionKey, qConfigFile);
				}

				if (settings == null)
				{
					throw new ArgumentException("Cannot find any string for connection key [" +
						connectionKey + "]");
				}

				string sqlConnection = settings.ConnectionString;

				if (ValueUtil.IsEmptyOrDefaultAfterTrim(sqlConnection))
				{
					throw new ArgumentException("Read null or empty for connection key [" + connectionKey +
						"]");
				}

				result = new SqlConnection(sqlConnection);
				result.Open();
			}
			catch (Exception)
			{
				throw;
			}

			return result;
		}
	}
}
