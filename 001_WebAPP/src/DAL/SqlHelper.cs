using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace DAL
{
    /// <summary>
    /// This class provides the base methods for all data access methods in the application.
    /// </summary>
    public class SqlHelper
    {
        #region Class Constructor
        /// <summary>
        /// initializes all the private members
        /// </summary>
        public SqlHelper()
        {
            // ConnectionString is static, so each new SqlHelper overwrites the shared value. A
            // missing "DefaultConnection" entry makes ConnectionStrings[...] return null and
            // throws here.
            ConnectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
            sqlcon = null;
        }
        #endregion

        #region Public Property(s)

        public string ValidationMessage { get; set; }


        #endregion

        #region Private Property(s)
        //Holds the ConnectionString
        public static string ConnectionString;

        //Holds the sqlConnection
        private SqlConnection sqlcon;
        #endregion

        #region Private Methods
        /// <summary>
        /// instantiates the sqlCon Object
        /// </summary>
        private void InitiateConnection()
        {
            // Each call replaces sqlcon with a new, unopened connection; this object stops
            // referencing any earlier one.
            this.sqlcon = new SqlConnection(ConnectionString);
        }

        /// <summary>
        /// Opens a new connection to the database
        /// </summary>
        private void OpenConnection()
        {
            InitiateConnection();
            // A connection just built by InitiateConnection is always Closed, so Open always runs.
            if (sqlcon.State == ConnectionState.Closed)
            {
                sqlcon.Open();
            }
        }

        /// <summary>
        /// Close the connection initated.
        /// </summary>
        public void CloseConnection()
        {
            // Close and Dispose run only on an open connection. Calling this before any connection
            // was created throws, because sqlcon is still null.
            if (sqlcon.State == ConnectionState.Open)
            {
                this.sqlcon.Close();
                this.sqlcon.Dispose();
            }
        }

        /// <summary>
        /// Disposes the object, if not already disposed
        /// </summary>
        public void Dispose()
        {
            // All exceptions are swallowed, including a null sqlcon. SuppressFinalize runs either
            // way.
            try
            {
                if (sqlcon.State == ConnectionState.Open)
                {
                    sqlcon.Close();
                }
                this.sqlcon.Dispose();
            }
            catch { }
            finally { GC.SuppressFinalize(this); }
        }

        #endregion

        #region Protected Method(s)
        /// <summary>
        /// used to carry a BEGIN TRANSACTION
        /// </summary>
        protected void BeginTransaction()
        {
            OpenConnection();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = this.sqlcon;
            cmd.CommandText = "BEGIN TRANSACTION";
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                this.CloseConnection();
            }
        }
        /// <summary>
        /// Used to carry a commit transaction
        /// </summary>
        /// 
        protected void CommitTransaction()
        {
            OpenConnection();
            // The @@TRANCOUNT guard makes this a no-op when the session has no open transaction,
            // so it raises no error.
            SqlCommand cmd = new SqlCommand("IF(@@TRANCOUNT>0) BEGIN COMMIT TRANSACTION END", this.sqlcon);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                this.CloseConnection();
            }
        }
        /// <summary>
        /// ued to carry a roll back transaction
        /// </summary>
        protected void RollbackTransaction()
        {
            OpenConnection();
            // As in CommitTransaction, the guard skips the rollback when no transaction is open.
            SqlCommand cmd = new SqlCommand("IF(@@TRANCOUNT>0) BEGIN ROLLBACK TRANSACTION END", this.sqlcon);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                this.CloseConnection();
            }
        }

        /// <summary>
        /// Executes the query and return the first column of the first record in the resultset
        /// </summary>
        /// <param name="cmd">a valid sql Command object</param>
        /// <returns>the first column of the first record</returns>
        protected object ExecuteScalar(SqlCommand cmd)
        {
            OpenConnection();
            try
            {
                cmd.Connection = this.sqlcon;
                return cmd.ExecuteScalar();
            }
            catch
            {
                throw;
            }
            finally
            {
                this.CloseConnection();
            }
        }

        /// <summary>
        /// Executes a query and returns a DataReader
        /// </summary>
        /// <param name="cmd">a valid sql Command object</param>
        /// <returns>a SqlDataReader</returns>
        protected SqlDataReader ExecuteReader(SqlCommand cmd)
        {
            // The connection stays open after return. The caller must finish the reader and then
            // call CloseConnection or Dispose. Another call on this helper first replaces sqlcon.
            OpenConnection();
            try
            {
                cmd.Connection = this.sqlcon;
                return cmd.ExecuteReader();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Do not close connection until the SqlDataReader is complete
            }

        }

        /// <summary>
        /// Executes a query and returns a DataReader
        /// </summary>
        /// <param name="cmd">a valid sql Command object</param>
        /// <returns>a SqlDataReader</returns>
        protected SqlDataReader ExecuteUSPReader(SqlCommand cmd)
        {
            OpenConnection();
            try
            {
                cmd.Connection = this.sqlcon;
                // This sets CommandType on the caller's command, so the change persists after the
                // call.
                cmd.CommandType = CommandType.StoredProcedure;
                return cmd.ExecuteReader();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Do not close connection until the SqlDataReader is complete
            }

        }

        #endregion

        #region Public Method(s)

        /// <summary>
        /// Executes a query
        /// </summary>
        /// <param name="cmd">a valid sql command object</param>
        /// <returns>the number of rows affected in the database</returns>
        public int ExecuteNonQuery(SqlCommand cmd)
        {
            OpenConnection();
            try
            {
                cmd.Connection = this.sqlcon;
                return cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                this.CloseConnection();
            }
        }


        /// <summary>
        /// Executes a query
        /// </summary>
        /// <param name="cmd">a valid sql command object</param>
        /// <returns>the number of rows affected in the database</returns>
        public int ExecuteUSPNonQuery(SqlCommand cmd)
        {
            OpenConnection();
            try
            {
                cmd.Connection = this.sqlcon;
                cmd.CommandType = CommandType.StoredProcedure;
                return cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                this.CloseConnection();
            }
        }


        /// <summary>
        /// Executes a query and reads the last identity value generated on this connection.
        /// </summary>
        /// <param name="cmd">a valid sql command object</param>
        /// <param name="tableName">table to pick the identity from</param>
        /// <param name="affectedkeyvalue">the current identity value of the table</param>
        /// <returns>the number of rows affected in the database</returns>
        public int ExecuteNonQuery(SqlCommand cmd, string tableName, ref string affectedkeyvalue)
        {
            int rows = 0;
            this.OpenConnection();
            try
            {
                cmd.Connection = this.sqlcon;
                rows = cmd.ExecuteNonQuery();
                // The same command and connection run the follow-up, so @@IDENTITY reads the
                // session that did the write. The caller's CommandText and parameters are changed
                // when this returns.
                cmd.CommandText = "Select @@IDENTITY";
                cmd.Parameters.AddWithValue("@IdentTableName", "[" + tableName + "]");
                // ToString on a null result throws NullReferenceException and fails the whole
                // call, even when the write succeeded.
                affectedkeyvalue = cmd.ExecuteScalar().ToString();


                return rows;
            }
            catch { throw; }
            finally { this.CloseConnection(); }
        }

        /// <summary>
        /// Executes a query and returns a DataSet.
        /// </summary>
        /// <param name="cmd">a valid sql command object</param>
        /// <returns>a DataSet</returns>
        public DataSet GetDataSet(SqlCommand cmd)
        {
            try
            {
                // The connection is created but not opened. Fill opens a closed connection itself
                // and closes it again, so no CloseConnection is needed.
                InitiateConnection();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                // The adapter holds this same command object, so setting its connection after
                // building the adapter still applies.
                cmd.Connection = this.sqlcon;
                DataSet returnDataSet = new DataSet();
                returnDataSet.DataSetName = "DataSet1";


                da.Fill(returnDataSet);
                return returnDataSet;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataSet GetUSPDataSet(SqlCommand cmd)
        {
            try
            {
                InitiateConnection();

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                cmd.Connection = this.sqlcon;
                // The caller's command is switched to StoredProcedure and stays that way after the
                // call.
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet returnDataSet = new DataSet();
                returnDataSet.DataSetName = "DataSet1";
                da.Fill(returnDataSet);
                return returnDataSet;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Executes a query and returns DataTable
        /// </summary>
        /// <param name="cmd">a valid sql command object</param>
        /// <returns>a DataTable</returns>
        public DataTable GetDataTable(SqlCommand cmd)
        {
            try
            {
                InitiateConnection();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                cmd.Connection = this.sqlcon;
                DataTable returnDataTable = new DataTable();
                returnDataTable.TableName = "Table1";
                da.Fill(returnDataTable);
                return returnDataTable;
            }
            catch
            {
                throw;
            }
            finally { GC.SuppressFinalize(this); }
        }

        public DataTable GetUSPDataTable(SqlCommand cmd)
        {
            try
            {
                InitiateConnection();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                cmd.Connection = this.sqlcon;
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable returnDataTable = new DataTable();
                returnDataTable.TableName = "Table1";
                da.Fill(returnDataTable);
                return returnDataTable;
            }
            catch
            {
                throw;
            }
        }


        public void SqlBulkCopy(DataTable dt, string destinationTable)
        {
            OpenConnection();
            // The bulk copy joins this transaction, so a failure rolls back every row written.
            // Commit happens only after WriteToServer completes.
            SqlTransaction transaction = sqlcon.BeginTransaction();
            try
            {
                SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(sqlcon, SqlBulkCopyOptions.Default, transaction);
                sqlBulkCopy.DestinationTableName = destinationTable;
                sqlBulkCopy.WriteToServer(dt);
                // Close runs before Commit so the copy is finished before the transaction ends.
                sqlBulkCopy.Close();
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                this.CloseConnection();
            }
        }


        public void BulkInsert(DataTable dt, SqlBulkCopy sqlBulkCopy)
        {
            // The caller sets up sqlBulkCopy with its own connection and destination; this method
            // only writes dt and then closes this helper's connection.
            OpenConnection();
            try
            {
                sqlBulkCopy.WriteToServer(dt);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.CloseConnection();
            }
        }

        #endregion
    }
}
