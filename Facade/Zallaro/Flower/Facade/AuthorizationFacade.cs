/*
 * Runs the kernel procedure usp_AgentAuthorizationSetting_Set for one form, identified by its kind
 * and number, when the workflow invokes BeforeActiveAction on this approved-action hook.
 */
using System.Data.SqlClient;
using Zallaro.Flower.Common.Database;
using ZallaRo.FlowER.Logging;
using ZallaRo.FlowER.Logging.LogEntries;
using Zallaro.Flower.Common.Log;
using Zallaro.Flower.Common.Attribute;
using Zallaro.Flower.ActionInterface;
using ApprovedAction = Zallaro.Flower.ActionInterface.IApprovedAction;

namespace Zallaro.Flower.Facade
{
	public class AuthorizationFacade : ApprovedAction
	{
		public AuthorizationFacade()
		{
		}
		
		/// <summary>
		/// 授權後動作
		/// </summary>
		/// <param name="p_formKind">表單類別</param>
		/// <param name="p_intFormNo">表單編號</param>
		/// <returns></returns>
		public override bool BeforeActiveAction(string p_formKind,int p_intFormNo)
		{
			// A fresh Connection is made on each call rather than kept in a field.
			Connection connection = new Connection(DatabaseType.Kernal);
		
			SqlParameter[] parameter = new SqlParameter[2];
			parameter[0] = new SqlParameter();
			parameter[0].ParameterName = "@FormKind";
			parameter[0].SqlDbType = System.Data.SqlDbType.NVarChar;
			// @FormKind is sized to 50 characters, while @FormNo is a plain int.
			parameter[0].Size = 50;
			parameter[0].Direction = System.Data.ParameterDirection.Input;
			parameter[0].Value = p_formKind;

			parameter[1] = new SqlParameter();
			parameter[1].ParameterName = "@FormNo";
			parameter[1].SqlDbType = System.Data.SqlDbType.Int;
			parameter[1].Direction = System.Data.ParameterDirection.Input;
			parameter[1].Value = p_intFormNo;

			// The bool from ExecuteStoreProcedureNonQuery is returned unchanged as the hook's
			// result.
			return connection.ExecuteStoreProcedureNonQuery("usp_AgentAuthorizationSetting_Set", parameter);
		}
	}
}
