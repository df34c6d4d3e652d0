/*
 * Resolves a button on a form phase to a rule object through two database lookups, then creates
 * that rule by reflection. GetButtonRule first asks GetRuleName for the rule name bound to a form
 * kind, phase and button. It then asks GetRuleInfo for that rule's class, assembly, type and
 * localized captions, and returns null when either step finds nothing. The rule assembly is loaded
 * from the bin folder under the application base only when no assembly with that simple name is
 * already in the current AppDomain. Each lookup opens its own Connection and reads only the first
 * row returned.
 */
using System;
using System.Data;
using System.Reflection;
using System.Data.SqlClient;

using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Language;
using Zallaro.Flower.ActionInterface;
			
namespace Zallaro.Flower.Facade.ButtonRule
{
	/// <summary>
	/// ButtonRuleFactory 的摘要描述。
	/// </summary>
	public class ButtonRuleFactory
	{
		#region 預存程序常數...
		/// <summary>
		/// Stored procedure taking form kind, phase and button ID; the Rule_Name column of its
		/// first row gives the rule name.
		/// </summary>
		private const string GET_BUTTON_RULE = "usp_Facade_GetButtonRule";
		/// <summary>
		/// Stored procedure taking a rule name; its first row supplies the columns copied into
		/// RuleInfo.
		/// </summary>
		private const string GET_RULE_INFO = "usp_Facade_GetRuleInfo";
		#endregion

		public ButtonRuleFactory()
		{
		}

		#region GetButtonRule
		/// <summary>
		/// 根據規則名稱返回該規則的實體
		/// </summary>
		/// <param name="p_strFormKind"></param>
		/// <param name="p_strPhaseID"></param>
		/// <param name="p_strButtonID"></param>
		/// <param name="p_strRegion"></param>
		/// <returns></returns>
		public static IButtonRule GetButtonRule( string p_strFormKind,string p_strPhaseID,string p_strButtonID,string p_strRegion)
		{
			try
			{
			    string strRuleName=GetRuleName(p_strFormKind,p_strPhaseID,p_strButtonID); 
                // An empty name means GetRuleName found no row, or the row held no name, so there
                // is no rule to build.
                if( strRuleName == "") return null;
			    RuleInfo objRuleInfo=GetRuleInfo( strRuleName,p_strRegion);
			    if( objRuleInfo == null) return null;
			
				bool Exist = false;
				AppDomain Current = AppDomain.CurrentDomain;     
				Assembly[] rgAssemblies = Current.GetAssemblies();     
				foreach (Assembly assembly in rgAssemblies)    
				{    
					// RuleDLL is compared with the assembly's simple name here and is also the
					// file name appended to bin/ below, so one value has to serve both purposes.
					if(assembly.GetName().Name == objRuleInfo.RuleDLL)   
						Exist = true;
				}       
				if( Exist == true)     
					return Activator.CreateInstance(Type.GetType(objRuleInfo.RuleClass)) as IButtonRule; 
				else
				{  
					string strDllFullPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "bin/" + objRuleInfo.RuleDLL;
					// The returned assembly is not kept. The instance comes from the type that
					// Type.GetType finds for RuleClass, and the as cast yields null when that
					// object is not an IButtonRule.
					Assembly.LoadFrom(strDllFullPath);					
					return Activator.CreateInstance(Type.GetType(objRuleInfo.RuleClass)) as IButtonRule; 
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region GetRuleInfo...
		/// <summary>
		/// 返回Rule定義的資訊
		/// </summary>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_strPhaseID">Button所在Phase</param>
		/// <param name="p_strButtonID">Button ID</param>
		/// <param name="p_strRegion">語言類別</param>
		/// <returns></returns>
		public static RuleInfo GetRuleInfo(string p_strFormKind, string p_strPhaseID, string p_strButtonID, string p_strRegion)
		{
			try
			{
				// Runs the same two lookups as GetButtonRule but stops before creating the rule;
				// an empty rule name is still passed on to the second query.
				string strRuleName=GetRuleName( p_strFormKind,p_strPhaseID,p_strButtonID);
				return GetRuleInfo(strRuleName,p_strRegion);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 返回Rule定義的資訊
		/// </summary>
		/// <param name="p_strRuleName">Rule In Formposition</param>
		/// <param name="p_strRegion">語言類別</param>
		/// <returns></returns>
		private static RuleInfo GetRuleInfo(string p_strRuleName, string p_strRegion)
		{
			// Stays null when the procedure returns no rows, which GetButtonRule treats as no
			// rule.
			RuleInfo	objRuleInfo = null;	

			Connection	objConnection = new Connection();
			
			#region 準備查詢Rule info參數...
			SqlParameter[] sqlPar = new SqlParameter[1];
			sqlPar[0] = new SqlParameter();				
			sqlPar[0].ParameterName = "@p_strRuleName";
			sqlPar[0].SqlDbType = System.Data.SqlDbType.NVarChar;
			sqlPar[0].Value = p_strRuleName;
			#endregion
			
			using(DataSet ds = objConnection.ExecuteStoreProcedure(GET_RULE_INFO,sqlPar))
			{
				// Only the first row is read; any further rows are ignored.
				if(ds.Tables[0].Rows.Count > 0)
				{
					objRuleInfo = new RuleInfo();
					objRuleInfo.RuleName=TableFields.GetStringValue(ds.Tables[0].Rows[0]["rule_name"],"");
					// language_id and tip_language_id are resource keys resolved for p_strRegion;
					// when a column is DBNull the matching caption is left unset.
					if( ds.Tables[0].Rows[0]["language_id"] !=System.DBNull.Value )
						objRuleInfo.RuleLanguage=CommonResource.GetValue( p_strRegion, int.Parse(ds.Tables[0].Rows[0]["language_id"].ToString()));
					if( ds.Tables[0].Rows[0]["tip_language_id"] !=System.DBNull.Value )
					    objRuleInfo.RuleTipLanguage=CommonResource.GetValue( p_strRegion, int.Parse(ds.Tables[0].Rows[0]["tip_language_id"].ToString()));
					objRuleInfo.RuleClass=TableFields.GetStringValue(ds.Tables[0].Rows[0]["rule_class"],"");
					objRuleInfo.RuleDLL=TableFields.GetStringValue(ds.Tables[0].Rows[0]["rule_dll"],"");
					objRuleInfo.RuleType=TableFields.GetStringValue(ds.Tables[0].Rows[0]["rule_type"],"");
				}
			}
			return objRuleInfo;
		}
		
		private static string GetRuleName( string p_strFormKind,string p_strPhaseID,string p_strButtonID)
		{
			// Returned unchanged when the query yields no row, so callers get an empty string
			// rather than null.
			string strRuleName="";
			Connection	objConnection = new Connection();
			
			#region 準備查詢Rule info參數...
			SqlParameter[] sqlPar = new SqlParameter[3];
			sqlPar[0]=new SqlParameter();
			sqlPar[0].ParameterName="@p_strFormKind";
			sqlPar[0].SqlDbType=System.Data.SqlDbType.NVarChar;
			sqlPar[0].Value = p_strFormKind;

			sqlPar[1]=new SqlParameter();
			sqlPar[1].ParameterName="@p_strPhaseID";
			sqlPar[1].SqlDbType=System.Data.SqlDbType.NVarChar;
			sqlPar[1].Value = p_strPhaseID;

			sqlPar[2]=new SqlParameter();
			sqlPar[2].ParameterName="@p_strButtonID";
			sqlPar[2].SqlDbType=System.Data.SqlDbType.NVarChar;
			sqlPar[2].Value = p_strButtonID;
			
			#endregion
			
			using(DataSet ds = objConnection.ExecuteStoreProcedure(GET_BUTTON_RULE,sqlPar))
			{
				if(ds.Tables[0].Rows.Count > 0)
				{
					strRuleName=TableFields.GetStringValue(ds.Tables[0].Rows[0]["Rule_Name"],"");
				}
			}
			return strRuleName;
		}
		#endregion
	}
}
