/*
 * Reads and writes runtime glossary entries, each addressed by a language ID and a language type,
 * through SQL Server stored procedures. New IDs come from GetLanguageId, which issues a random
 * GUID string, and are then passed with the text to AddRuntimeGlossary. UpdateRuntimeGlossary and
 * GetGlossaryRunTimeLanguageValue address the same entry by that ID and type.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Zallaro.Flower.Common.Database;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// Summary description for GlossaryFacade.
	/// </summary>
	public class GlossaryFacade
	{
		public GlossaryFacade()
		{
		}
		/// <summary>
		/// 用於新語言資訊的添加
		/// </summary>
		/// <returns>Runtime Glossary ID </returns>
		public string GetLanguageId()
		{
			// Each call returns a new GUID in its 36-character hyphenated form, which fits within
			// the VarChar(50) language_id parameter used by the other methods.
			return System.Guid.NewGuid().ToString();
		}
		public void AddRuntimeGlossary(string languageId,string languageType,string languageValue,
			string referBy,string createdBy,DateTime createdOn)
		{
			Connection conn= new Connection  (DatabaseType.SqlServer);
			SqlParameter[] parameters=new SqlParameter[6];
			parameters[0]=new SqlParameter("@language_id",SqlDbType.VarChar,50);
			parameters[0].Value=languageId;
			parameters[1]=new SqlParameter("@language_type",SqlDbType.NVarChar,10);
			parameters[1].Value=languageType;
			parameters[2]=new SqlParameter("@language_value",SqlDbType.NVarChar,2000);
			parameters[2].Value=languageValue;
			parameters[3]=new SqlParameter("@refer_by",SqlDbType.NVarChar,100);
			parameters[3].Value=referBy;
			parameters[4]=new SqlParameter("@created_by",SqlDbType.NVarChar,100);
			parameters[4].Value=createdBy;
			// The creation time is taken from the caller rather than from the database clock, so
			// the stored value is exactly the createdOn passed in.
			parameters[5]=new SqlParameter("@created_on",SqlDbType.DateTime);
			parameters[5].Value=createdOn;
			conn.ExecuteStoreProcedureNonQuery("usp_WebAdmin_AddRuntimeGlossary",parameters);
		}
		public void UpdateRuntimeGlossary(string languageId,string languageType,string languageValue,
			string referBy,string changedBy,DateTime changedOn)
		{
			Connection conn= new Connection  (DatabaseType.SqlServer);
			SqlParameter[] parameters=new SqlParameter[6];
			parameters[0]=new SqlParameter("@language_id",SqlDbType.VarChar,50);
			parameters[0].Value=languageId;
			parameters[1]=new SqlParameter("@language_type",SqlDbType.VarChar,10);
			parameters[1].Value=languageType;
			parameters[2]=new SqlParameter("@language_value",SqlDbType.NVarChar,2000);
			parameters[2].Value=languageValue;
			parameters[3]=new SqlParameter("@refer_by",SqlDbType.NVarChar,100);
			parameters[3].Value=referBy;
			parameters[4]=new SqlParameter("@changed_by",SqlDbType.NVarChar,100);
			parameters[4].Value=changedBy;
			// As with adding, the change time is supplied by the caller, and the entry to change
			// is found by the language ID and type sent above.
			parameters[5]=new SqlParameter("@changed_on",SqlDbType.DateTime);
			parameters[5].Value=changedOn;
			conn.ExecuteStoreProcedureNonQuery("usp_WebAdmin_UpdateRuntimeGlossary",parameters);
		}
		/// <summary>
		/// 根據Language_id和Language_type返回Language_Value
		/// </summary>
		/// <param name="languageId">Value of Language_id</param>
		/// <param name="languageType">Value of Language_type</param>
		/// <returns></returns>
		public string GetGlossaryRunTimeLanguageValue(string languageId,string languageType)
		{
			Connection conn = new Connection  (DatabaseType.SqlServer);
			SqlParameter[] parameters=new SqlParameter[2];
			parameters[0]=new SqlParameter("@language_id",SqlDbType.VarChar,50);
			parameters[0].Value=languageId;
			parameters[1]=new SqlParameter("@language_type",SqlDbType.NVarChar,10);
			parameters[1].Value=languageType;
				
			// The procedure is executed once to check that the first table has a row and again to
			// read LANGUAGE_VALUE from its first row; when no row matches, an empty string is
			// returned rather than null.
			if(conn.ExecuteStoreProcedure("usp_WebAdmin_GetRuntimeGlossary",parameters ).Tables [0].Rows.Count >0 )
				return conn.ExecuteStoreProcedure("usp_WebAdmin_GetRuntimeGlossary",parameters ).Tables [0].Rows [0]["LANGUAGE_VALUE"].ToString ();
			else
				return "";
		}
	}
}
