/*
 * Groups form existence checks and site synchronisation calls, each method opening its own SQL
 * Server Connection and calling one stored procedure named by the class constants. The two
 * existence checks read the procedure's integer return value, where 1 means the form was not
 * found. The synchronisation methods pass a site code, or a system name and approve ID, straight
 * to their procedures. No state is kept between calls, so the methods can be called in any order.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Zallaro.Flower.Common.Database;
namespace Zallaro.Flower.Facade
{
	public class GlobalFacade
	{
		//處理EEP網站相關系統中的一些公用功能。
		public const string USP_FACADE_CHECKFORMBYAPPROVEID = "usp_Facade_CheckFormByApproveID";
		public const string USP_FACADE_CHECKFORMBYHEADERID = "usp_Facade_CheckFormByHeaderID";
		public const string USP_GLOBAL_GETDATABYSITE = "usp_Global_GetDataBySite";
		public const string USP_GLOBAL_UPDATEGLOBALWORK = "usp_Global_UpdateGlobalWork";
		public const string USP_GLOBAL_WRITEBACKSYNCDATE = "usp_Global_WriteBackSyncDate";
		public GlobalFacade()
		{

		}

		/// <summary>
		/// 判斷某Form_Header是否存在
		/// </summary>
		/// <param name="headerID"></param>
		/// <returns></returns>
		public bool CheckFormHeader(string headerID)
		{
			// A null, empty or whitespace-only header ID is reported as existing without a
			// database call, so "", "   " and null all give true.
			if(headerID==null||headerID.Trim().Length==0)
			{
				return true;
			}
			Connection conn=new Connection(DatabaseType.SqlServer);
			SqlParameter[] parameters=new SqlParameter[2];
			parameters[0]=new SqlParameter();
			parameters[0].ParameterName="@headerID";
			parameters[0].Direction=ParameterDirection.Input;
			parameters[0].SqlDbType=SqlDbType.NVarChar;
			parameters[0].Value=headerID;

			parameters[1]=new SqlParameter();
			parameters[1].ParameterName="@RETURN_VALUE";
			// The return-value parameter receives the integer from the procedure's RETURN
			// statement and is read only after ExecuteStoreProcedureNonQuery has completed.
			parameters[1].Direction=ParameterDirection.ReturnValue;
			parameters[1].SqlDbType=SqlDbType.Int;
			conn.ExecuteStoreProcedureNonQuery(USP_FACADE_CHECKFORMBYHEADERID,parameters);
			//0表示圆满完成并返回.
			//1表示没有找到表单
			if((int)parameters[1].Value==1)
			{
				return false;
			}
			// Any code other than 1, including 0 and an unexpected value such as 2, is reported as
			// found.
			return true;

		}
		/// <summary>
		/// 判断某Form_Approve是否存在
		/// </summary>
		/// <param name="approveID"></param>
		/// <returns></returns>
		public bool CheckFormApprove(string approveID)
		{
			// Unlike CheckFormHeader, a blank or null approve ID is not short-circuited; it is
			// sent to the procedure and the answer depends on the return code alone.
			Connection conn=new Connection(DatabaseType.SqlServer);
			SqlParameter[] parameters=new SqlParameter[2];
			parameters[0]=new SqlParameter();
			parameters[0].ParameterName="@approveID";
			parameters[0].Direction=ParameterDirection.Input;
			parameters[0].SqlDbType=SqlDbType.NVarChar;
			parameters[0].Value=approveID;

			parameters[1]=new SqlParameter();
			parameters[1].ParameterName="@RETURN_VALUE";
			parameters[1].Direction=ParameterDirection.ReturnValue;
			parameters[1].SqlDbType=SqlDbType.Int;
			conn.ExecuteStoreProcedureNonQuery(USP_FACADE_CHECKFORMBYAPPROVEID,parameters);
			//0表示圆满完成并返回.
			//1表示没有找到表单
			if((int)parameters[1].Value==1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 功能：獲取需要同步的資料
		/// 創建日期：2005/3/24
		/// </summary>
		/// <param name="siteCode">站別</param>
		/// <returns>以值集形式返回需要同步的資料及其狀態標識</returns>
		public DataSet GetSynchronizationData(string siteCode)
		{
			Connection conn = new Connection(DatabaseType.SqlServer);
			SqlParameter[] parameters = new SqlParameter[1];
			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@strSiteCode";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value = siteCode;
			// The DataSet from the site query is returned as it comes, without inspecting its
			// tables or rows.
			DataSet dsRes = conn.ExecuteStoreProcedure(USP_GLOBAL_GETDATABYSITE, parameters);
			return dsRes;
		}

		/// <summary>
		/// 功能：寫回同步後的資料狀態
		/// 創建日期：2005/3/24
		/// </summary>
		/// <param name="siteCode"></param>
		/// <returns></returns>
		public bool WriteBackSyncDate(string siteCode)
		{
			Connection conn = new Connection(DatabaseType.SqlServer);
			SqlParameter[] parameters = new SqlParameter[1];
			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@strSiteCode";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value = siteCode;

			// The result is the bool returned by Connection.ExecuteStoreProcedureNonQuery, passed
			// through unchanged.
			return conn.ExecuteStoreProcedureNonQuery(USP_GLOBAL_WRITEBACKSYNCDATE, parameters);
		}

		/// <summary>
		/// 功能：更新流程中間表
		/// 創建日期：2005/3/25
		/// </summary>
		/// <param name="p_strSystemName">系統名稱</param>
		/// <param name="p_strFormApproveID">流程編號</param>
		/// <returns></returns>
		public bool UpdateGlobalWork(string p_strSystemName, string p_strFormApproveID)
		{
			Connection conn = new Connection(DatabaseType.SqlServer);
			SqlParameter[] parameters = new SqlParameter[2];
			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@strSystemName";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value = p_strSystemName;
			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@strFormApproveID";
			parameters[1].Direction = ParameterDirection.Input;
			parameters[1].SqlDbType = SqlDbType.NVarChar;
			parameters[1].Value = p_strFormApproveID;
			// Both values are sent as NVarChar with no size set, so the length of each parameter
			// is taken from its value.
			return conn.ExecuteStoreProcedureNonQuery(USP_GLOBAL_UPDATEGLOBALWORK, parameters);
		}

	}
}
