/*
 * Reads application form types, form lists and an employee's favorite forms, and maps an employee
 * ID for a given system to another ID, each through one stored procedure. The constructor creates
 * a single SQL Server Connection that all four methods share. They depend on the constructor
 * having run and can be called in any order afterwards.
 */
using System.Data;
using System.Data.SqlClient;
using Zallaro.Flower.Common.Database;

namespace Zallaro.Flower.Facade
{
	public class ApplyFacade
	{
        #region 数据库访问常量定义
        public const string SP_GETFORMTYPE = "sp_Common_GetApplyFormType";
		public const string SP_GETFORMLIST = "sp_Common_GetApplyFormListByFormType";
        public const string SP_GETEMPID = "usp_Facade_GetApplyEmpID";
        public const string SP_GET_FAVORITE_FORMLIST = "sp_Common_Get_Favorite_FormList";
        #endregion

		private Zallaro.Flower.Common.Database.Connection m_dbHandler = null;
		public ApplyFacade()
		{
			m_dbHandler = new Connection(DatabaseType.SqlServer);
		}

		public DataSet GetFormType(string p_strModuleType, string p_strRegion)
		{
			SqlParameter[] l_parms;
			DataSet l_dstData;

			// Parameters are built from a name and a value, so their SQL type is inferred from the
			// .NET value. A null argument leaves Value null, which ADO.NET treats as a parameter
			// not supplied.
			l_parms = new SqlParameter[]	{
												new SqlParameter("@strModuleType", p_strModuleType),
                                                new SqlParameter("@nvchRegin", p_strRegion)
											};

			l_dstData = m_dbHandler.ExecuteStoreProcedure(ApplyFacade.SP_GETFORMTYPE, l_parms);

			return l_dstData;
		}
 
		public DataSet GetFormListAll(string p_strModuleType, string p_strLanguageType)
		{
			DataSet l_dstData = new DataSet();

			SqlParameter[] l_parms ;
			l_parms = new SqlParameter[]	{
                                                new SqlParameter("@strModuleType", p_strModuleType),
                                                new SqlParameter("@nvchRegin", p_strLanguageType)
                                            };

			// The language argument is sent under @nvchRegin, the same name GetFormType uses for
			// its region argument.
			l_dstData= m_dbHandler.ExecuteStoreProcedure(ApplyFacade.SP_GETFORMLIST, l_parms);

			return l_dstData;
		}

        public DataSet GetFavoriteFormList(string p_strEmpID, string p_strModuleType, string p_strLanguageType)
        {
            DataSet l_dstData = new DataSet();

            SqlParameter[] l_parms;
            l_parms = new SqlParameter[]	{
                                                new SqlParameter("@strEmpId", p_strEmpID),
                                                new SqlParameter("@strModuleType", p_strModuleType),
                                                new SqlParameter("@nvchRegin", p_strLanguageType)
                                            };

            l_dstData = m_dbHandler.ExecuteStoreProcedure(ApplyFacade.SP_GET_FAVORITE_FORMLIST, l_parms);

            return l_dstData;
        }

        public string GetApplyEmpID(string p_strSystem, string p_strEmpID)
        {
            SqlParameter[] l_parms;
            // The third parameter is declared with a type and a size of 30 but no value, since it
            // only receives the result. It is switched to Output before the call.
            l_parms = new SqlParameter[]	{
                                                new SqlParameter("@strEmpID", p_strEmpID),
                                                new SqlParameter("@strSystem", p_strSystem),
                                                new SqlParameter("@strGlobalEmpID", System.Data.SqlDbType.NVarChar, 30)
                                            };
            l_parms[2].Direction = ParameterDirection.Output;
            m_dbHandler.ExecuteStoreProcedure(ApplyFacade.SP_GETEMPID, l_parms);
            // The DataSet from the call is discarded and only the output value is used. If the
            // procedure leaves that value NULL, DBNull.ToString() yields an empty string.
            return l_parms[2].Value.ToString();
        }
	}
}
