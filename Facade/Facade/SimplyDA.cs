/*
 * Runs raw SQL text, stored procedures, and key- or condition-based table lookups against one
 * named database instance, one transaction per call. Each method except GetDataTableSchema creates
 * a DATran for the instance name given to the constructor and makes one call on it. It then
 * commits and closes in finally; on error it rolls back and rethrows an Exception carrying only
 * the message. GetDataTableSchema goes to DataSourceInstance directly, without a transaction. The
 * instance name is the only state, so calls are independent and cannot be grouped atomically.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using AutoDA;

namespace Facade
{
    public class SimplyDA
    {
        /// <summary>
        /// Set once by the public constructor and never changed afterwards.
        /// </summary>
        private string instanceName;

        public SimplyDA(string InstanceName)
        {
            this.instanceName = InstanceName;
        }

        /// <summary>
        /// Private so that a SimplyDA cannot be built without an instance name.
        /// </summary>
        private SimplyDA() { }

        /// <summary>
        /// 执行Sql语句返回DataRow类
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataRow GetDataRow(string strSql)
        {
            DataRow row;
            // Created before the try, so a failure here propagates as is, without Rollback or
            // Close.
            DATran ctran = DATranFactory.Create(instanceName);
            try
            {
                // The SQL text is passed unchanged, and this overload takes no parameters, so any
                // values must already be part of strSql.
                row = ctran.ExcuteSqlForRow(strSql);
                // Committed even though this is a read, ending the transaction before Close.
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                // Rolled back before Close runs in finally; an exception thrown by Rollback would
                // replace the original one.
                ctran.Rollback();
                // Only the message is kept, so callers see a plain Exception without the original
                // type, inner exception or stack trace.
                throw new Exception(Ex.Message);
            }
            finally
            {
                // Runs after either Commit or Rollback, so each call releases its transaction.
                ctran.Close();
            }
            return row;
        }

        /// <summary>
        /// 执行Sql语句返回DataTable类
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string strSql)
        {
            DataTable dataTable;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                dataTable = ctran.ExcuteSqlForTable(strSql);
                ctran.Commit();

            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();

            }

            return dataTable;
        }

        

        /// <summary>
        /// 获取Sql语句表的架构
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public DataTable GetDataTableSchema(string TableName)
        {
            // Opens no transaction, so any exception from the instance lookup or from GetDT
            // reaches the caller unwrapped rather than through the rollback-and-rethrow path the
            // other methods use.
            return DataSourceInstance.Instances[this.instanceName].GetDT(TableName);
        }

        public int Update(string TableName, DataTable dt)
        {
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                // The DataTable is written under TableName inside one transaction, so if the write
                // fails, whatever part of it went through ctran is rolled back together.
                ctran.Update(TableName, dt);
                ctran.Commit();

            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();

            }
            // Always 0 when the method returns: success is signalled by not throwing, and the
            // number of affected rows is not reported.
            return 0;

        }

        /// <summary>
        /// 获取表数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string tableName, string condition)
        {
            DataTable dataTable;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                // The condition string is handed to DATran as text, and DATran decides how it
                // filters the table.
                dataTable = ctran.GetDataTableByCondition(tableName, condition);
                ctran.Commit();

            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();

            }

            return dataTable;
        }

        /// <summary>
        /// 获取行数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DataRow GetDataRow(string tableName, string condition)
        {
            DataRow row;
            DATran ctran = DATranFactory.Create(instanceName);
            try
            {
                // With two string arguments this overload is chosen, so the first string is a
                // table name, not SQL text.
                row = ctran.GetDataRowByCondition(tableName, condition);
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            return row;

        }

        /// <summary>
        /// 通过主键获取数据集
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public DataSet GetDataByKey(string tableName, DataSet data,params object[] parameters)
        {
            DataSet dataSet;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                // A DataSet passed as the second argument binds to this overload rather than being
                // taken as a key value, because DataSet is a closer match than object; without a
                // DataSet the overload below is used.
                dataSet = ctran.GetDataByKey(tableName, data, parameters);
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            
            return dataSet;
        }

        /// <summary>
        /// 通过主键获取数据集
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public DataSet GetDataByKey(string tableName, params object[] parameters)
        {
            DataSet dataSet;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                // Key values are forwarded in the order given, and DATran maps them to the table's
                // key columns.
                dataSet = ctran.GetDataByKey(tableName, parameters);
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }

            return dataSet;
        }

        /// <summary>
        /// 通过主键获取表数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public DataTable GetDataTableByKey(string tableName, params object[] parameters)
        {
            DataTable dataTable;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                dataTable = ctran.GetDataTableByKey(tableName, parameters);
                ctran.Commit();

            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();

            }

            return dataTable;
        }

        /// <summary>
        /// 通过主键获取行数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public DataRow GetDataRowByKey(string tableName, params object[] parameters)
        {
            DataRow dataRow;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                dataRow = ctran.GetDataRowByKey(tableName, parameters);
                ctran.Commit();

            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();

            }

            return dataRow;
        }

        /// <summary>
        /// 通过主键获取加载一个实体
        /// </summary>
        /// <param name="type"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public IDataRow LoadByKey(Type type, params object[] parameters)
        {
            IDataRow idataRow;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                // The type selects the entity to load; the returned IDataRow is whatever DATran
                // builds for it.
                idataRow = ctran.LoadByKey(type, parameters);
                ctran.Commit();

            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();

            }
            return idataRow;
        }

        /// <summary>
        /// 获得当前服务器时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetDbTime()
        {
            
            DateTime dateTime;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                // Read inside its own transaction, like every other call here, so two calls give
                // independent readings.
                dateTime = ctran.GetDbTime();
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            return dateTime;

        }

        public int ExcuteSPNonQuery(string spName, params System.Data.SqlClient.SqlParameter[] parameters)
        {
            // Starts at 0 but is only returned after the procedure call assigns it; failures throw
            // instead.
            int n=0;

            DATran ctran = DATranFactory.Create(instanceName);
            try
            {
                // The parameters are passed straight through to DATran; when a caller supplies
                // none, params gives an empty array.
                n=ctran.ExcuteSPNonQuery(spName, parameters);
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            return n;
        }
        public DataSet ExcuteSP(string spName, params System.Data.SqlClient.SqlParameter[] parameters)
        {
            DataSet data;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                // The procedure's output is returned only after Commit, so anything the procedure
                // wrote is committed even when the caller only wanted the data.
                data = ctran.ExcuteSP(spName, parameters);
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }

            return data;
        }

        public int ExcuteSqlNonQuery(string sql)
        {
            int n;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                // DATran's count for the statement is returned, after the transaction has
                // committed.
                n = ctran.ExcuteSqlNonQuery(sql);
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            return n;
        }

        public DataSet ExcuteSql(string sql)
        {
            DataSet data;
            DATran ctran = DATranFactory.Create(instanceName);

            try
            {
                // Like ExcuteSP, any changes made by the statement are committed before the
                // DataSet is returned.
                data = ctran.ExcuteSql(sql);
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }

            return data;
        }

    }
}
