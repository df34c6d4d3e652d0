/*
 * Writes account-security audit rows and runs the password check and password change, each through
 * one stored procedure on the kernel database connection that the instance holds. The three Add
 * methods build input-only parameter lists and ignore the call's result. CheckPasswordValid and
 * ChangePassword add an output parameter and parse its value into the int they return. The methods
 * share only the connection and may be called in any order.
 */
using System.Data.SqlClient;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Log;
using ZallaRo.FlowER.Logging;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	///		AccountSecurityFacade 的摘要描述。
	/// </summary>
	public class AccountSecurityFacade
	{
		/// <summary>
		/// Created with the instance and reused by every method, so one facade object sends all its
		/// calls through the same Connection.
		/// </summary>
		Connection	conKernal = new Connection(DatabaseType.Kernal);

		#region	memberfunction
		/// <summary>
		/// AddApproveLog-flowerkernal 下的 table -> Account_Security_Approve_Log
		/// </summary>
		/// <param name="formKind">表單種類</param>
		/// <param name="formNo">表單流水號</param>
		/// <param name="formApproverId">簽核者編號</param>
		/// <param name="callerId">呼叫工作處理號碼</param>
		/// <param name="appValue">簽核值</param>
		/// <param name="appContent">簽核內容</param>
		/// <param name="ntAccount">NT帳號</param>
		/// <param name="clientIP">用戶端IP</param>
		/// <param name="clientHostname">用戶端主機名稱</param>
		/// <param name="isLogonAdm">是否為管理者登入</param>
		public void AddApproveLog(string formKind,int formNo,string formApproverId,
			string callerId,string appValue,string appContent,
			string ntAccount,string clientIP,string clientHostname,
			string isLogonAdm)
		{
			// Parameter names must match the procedure's own. formNo goes in as an int and every
			// other value as given, including isLogonAdm, which is passed as a string.
			SqlParameter[] _ParameterList = new SqlParameter[]
				{
					new SqlParameter("@form_kind",formKind),
					new SqlParameter("@form_no",formNo),
					new SqlParameter("@form_approver_id",formApproverId),
					new SqlParameter("@caller_id",callerId),
					new SqlParameter("@app_value",appValue),
					new SqlParameter("@app_content",appContent),
					new SqlParameter("@nt_account",ntAccount),
					new SqlParameter("@client_ip",clientIP),
					new SqlParameter("@client_hostname",clientHostname),
					new SqlParameter("@is_logonadm",isLogonAdm)
				};

			// Nothing is read back; whatever ExecuteStoreProcedureNonQuery returns is ignored
			// here.
			conKernal.ExecuteStoreProcedureNonQuery("usp_AccountSecurity_Approve_Log",_ParameterList);
		}

		/// <summary>
		/// 寫入登入使用AD-flowerkernal 下的 table -> Account_Security_LogonAD_Log
		/// </summary>
		/// <param name="adAccount">AD帳號</param>
		/// <param name="ntAccount">NT帳號</param>
		public void AddLogonADLog(string adAccount, string ntAccount)
		{
			SqlParameter[] _ParameterList = new SqlParameter[]
				{
					new SqlParameter("@ad_account",adAccount),
					new SqlParameter("@nt_account",ntAccount)
				};

			conKernal.ExecuteStoreProcedureNonQuery("usp_AccountSecurity_AddLogonAD_Log",_ParameterList);
		}

		/// <summary>
		/// 寫入管理者登入使用AD-flowerkernal 下的 table -> Account_Security_LogonADM_Log
		/// </summary>
		/// <param name="ntAccount">NT帳號</param>
		/// <param name="clientIP">用戶端IP</param>
		/// <param name="clientHostname">用戶端主機名稱</param>
		/// <param name="simulantNTAccount">模擬的NT帳號</param>
		public void AddLogonADMLog(string ntAccount,string clientIP,
			string clientHostname,string simulantNTAccount)
		{
			// simulantNTAccount is recorded in the same call as the administrator's own ntAccount
			// and client details.
			SqlParameter[] _ParameterList = new SqlParameter[]
				{
					new SqlParameter("@nt_account",ntAccount),
					new SqlParameter("@client_ip",clientIP),
					new SqlParameter("@client_hostname",clientHostname),
					new SqlParameter("@simulant_ntaccount",simulantNTAccount)
				};

			conKernal.ExecuteStoreProcedureNonQuery("usp_AccountSecurity_AddLogonADM_Log",_ParameterList);
		}

		/// <summary>
		/// 密碼有效性檢查
		/// </summary>
		/// <param name="empId">NT帳號</param>
		/// <returns>檢查結果</returns>
		public int CheckPasswordValid(string empId)
		{
			//檢查密碼是否超過一年
			SqlParameter[] _ParameterList = new SqlParameter[]
			{
				new SqlParameter(),new SqlParameter()		};
				// Both parameters are built empty and filled by hand because @result needs Output
				// direction, which must be set explicitly.
				_ParameterList[0].ParameterName = "@empId";
				_ParameterList[0].SqlDbType = System.Data.SqlDbType.NVarChar;
				_ParameterList[0].Direction = System.Data.ParameterDirection.Input;
				_ParameterList[0].Value = empId;
				_ParameterList[1].ParameterName = "@result";
				_ParameterList[1].SqlDbType = System.Data.SqlDbType.Int;
				_ParameterList[1].Direction = System.Data.ParameterDirection.Output;
			// After this call, @result holds the value the procedure assigned to it.
			conKernal.ExecuteStoreProcedureNonQuery("usp_AccountSecurity_PasswordValid",_ParameterList);
			// The value is read through its text form. If the procedure leaves @result unset, it
			// comes back as DBNull, whose text is empty, and int.Parse throws FormatException.
			int result = int.Parse(_ParameterList[1].Value.ToString());
			return result;
		}

		/// <summary>
		/// 變更密碼
		/// </summary>
		/// <param name="empId">NT帳號</param>
		/// <param name="oldPwd">舊密碼</param>
		/// <param name="newPwd">新密碼</param>
		public int ChangePassword(string empId, string oldPwd, string newPwd)
		{								
			// @returnValue is declared NVarChar of size 10, so the procedure reports its result as
			// text of at most ten characters.
			SqlParameter[] _ParameterList = new SqlParameter[]
				{
					new SqlParameter("@EmpId",empId),
					new SqlParameter("@OldPwd",oldPwd),
					new SqlParameter("@NewPwd",newPwd),
					new SqlParameter("@returnValue",System.Data.SqlDbType.NVarChar,10)
				};
			// This constructor sets only type and size, so the direction must be switched to
			// Output here or the procedure's result is never copied back.
			_ParameterList[3].Direction = System.Data.ParameterDirection.Output;
			conKernal.ExecuteStoreProcedureNonQuery("usp_AccountSecurity_ChangePassword",_ParameterList);
			// The text result is parsed as an int; for example "0" becomes 0, and text that is not
			// a whole number makes int.Parse throw.
			return int.Parse(_ParameterList[3].Value.ToString());
		}
		#endregion // end of member function
	}
}
