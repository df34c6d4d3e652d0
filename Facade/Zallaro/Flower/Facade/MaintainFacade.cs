/*
 * Reads form types, the form kinds under each type, and an applicant add position for each phase,
 * all from stored procedures on the default database. It reshapes the rows into ArrayList and
 * Hashtable structures. The single Connection is created in the constructor and shared by every
 * method on the instance. GetFormList calls the form-type procedure once and then the form-list
 * procedure once per type, so its round trips grow with the number of types.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Zallaro.Flower.Common.Database;

namespace Zallaro.Flower.Facade
{
	public class MaintainFacade
	{
		/// <summary>
		/// Set in the constructor and reused by every query of this instance.
		/// </summary>
		private Connection m_dbHandler = null;
        public const string SP_GETFORMTYPE = "sp_Common_GetMaintainFormType";
        public const string SP_GETFORMLIST = "sp_Common_GetMaintainFormListByFormType";
        public const string SP_FORMENGINE_GETFORMPHASELIST = "sp_FormEngine_GetFormPhaseList";

		public MaintainFacade()
		{
			m_dbHandler = new Connection(DatabaseType.Default);
		}

		/// <summary>
		/// 取单据维护种类
		/// </summary>
		public ArrayList GetFormType()
		{
			// Each entry is a two-item ArrayList of [FORM_TYPE_ID, FORM_TYPE_NAME]. The list is
			// empty when the procedure returns no table.
			ArrayList list = new ArrayList();
			DataSet formtype = m_dbHandler.ExecuteStoreProcedure(SP_GETFORMTYPE, null);
			if (formtype != null && formtype.Tables.Count > 0)
			{
				foreach (DataRow dr in formtype.Tables[0].Rows)
				{
					ArrayList al = new ArrayList();
					al.Add(dr["FORM_TYPE_ID"]);
					al.Add(dr["FORM_TYPE_NAME"]);
					list.Add(al);
				}
			}
			return list;
		}

		/// <summary>
		/// 取得种类下的单据列表
		/// </summary>
		public ArrayList GetFormLisByType(string p_strEmpId, string p_strFormType, string p_strLanguageType)
		{
			ArrayList list = new ArrayList();
			// Parameter types are inferred from the string values. The names must match what
			// sp_Common_GetMaintainFormListByFormType declares.
			SqlParameter[] paramaters = new SqlParameter[]
				{
					new SqlParameter ( "@strEmpId", p_strEmpId ),
					new SqlParameter ( "@strFormTypeId", p_strFormType ),
					new SqlParameter ( "@strLanguageType", p_strLanguageType )
				};
			DataSet dsFormList = m_dbHandler.ExecuteStoreProcedure(SP_GETFORMLIST, paramaters);
			if (dsFormList != null && dsFormList.Tables.Count > 0)
			{
				foreach (DataRow dr in dsFormList.Tables[0].Rows)
				{
					ArrayList lstItem = new ArrayList();
						lstItem.Add(dr["FORM_KIND"]);
						lstItem.Add(dr["FORM_NAME"]);
					list.Add(lstItem);
				}
			}
			return list;
		}

		public Hashtable GetFormList(string p_strEmpId, string p_strLanguageType)
		{
			// Keys are form type IDs. Each value is a Hashtable mapping FORM_KIND to FORM_NAME,
			// and a type with no forms maps to an empty Hashtable.
			Hashtable retval = new Hashtable();
            
			DataSet datatype = m_dbHandler.ExecuteStoreProcedure(SP_GETFORMTYPE, null);
			if (datatype != null && datatype.Tables.Count > 0)
			{
				foreach (DataRow dr in datatype.Tables[0].Rows)
				{
					// The direct string casts throw if either column is NULL or not a string.
					string strFormTypeId = (string)dr["FORM_TYPE_ID"];
					string strFormTypeName = (string)dr["FORM_TYPE_NAME"];

					Hashtable htFormKindList = new Hashtable();

					SqlParameter[] paramaters = new SqlParameter[]
					{
						new SqlParameter ( "@strEmpId", p_strEmpId ),
						new SqlParameter ( "@strFormTypeId", strFormTypeId ),
						new SqlParameter ( "@strLanguageType", p_strLanguageType )
					};
					DataSet dsFormList = m_dbHandler.ExecuteStoreProcedure(SP_GETFORMLIST, paramaters);
					if (dsFormList != null && dsFormList.Tables.Count > 0)
					{
						foreach (DataRow dritem in dsFormList.Tables[0].Rows)
						{
							htFormKindList.Add(dritem["FORM_KIND"], dritem["FORM_NAME"]);
						}
					}

					retval.Add(strFormTypeId, htFormKindList);
				}
			}
			return retval;
		}

        private Hashtable GetNoneTypeForm(string p_strEmpId, string p_strLanguageType) 
        {
            Hashtable htFormKindList = new Hashtable();
            // Sends an empty form type ID; otherwise it matches one pass of the loop in
            // GetFormList.
            SqlParameter[] paramaters = new SqlParameter[] 
            {
                new SqlParameter ( "@strEmpId", p_strEmpId ),
                new SqlParameter ( "@strFormTypeId", "" ),
                new SqlParameter ( "@strLanguageType", p_strLanguageType )
            };

            DataSet dsFormList = m_dbHandler.ExecuteStoreProcedure(SP_GETFORMLIST, paramaters);
            if (dsFormList != null && dsFormList.Tables.Count > 0)
            {
                foreach (DataRow dritem in dsFormList.Tables[0].Rows)
                {
                    htFormKindList.Add(dritem["FORM_KIND"], dritem["FORM_NAME"]);
                }
            }
            return htFormKindList;
        }

		/// <summary>
		/// Maps each phase ID, as a string, to its raw APPLICANT_ADD_POSITION value, which may be
		/// DBNull. The result is empty when the procedure returns no table.
		/// </summary>
		public Hashtable GetApplicationAddPosition(string p_strFormKind)
		{
			Hashtable retval = new Hashtable();

			DataSet formphases = m_dbHandler.ExecuteStoreProcedure
				(SP_FORMENGINE_GETFORMPHASELIST
				, new SqlParameter[]
				{	
					new SqlParameter ( "@strFormKind", p_strFormKind ),
				}
				);
			if (formphases != null && formphases.Tables.Count > 0)
			{
				foreach (DataRow dr in formphases.Tables[0].Rows)
				{
					// The phase id is checked and stored as a string, so a repeated phase keeps
					// the position from its first row.
					if (!retval.Contains (dr["FORM_PHASE_ID"].ToString() ))
					{
						retval.Add(dr["FORM_PHASE_ID"].ToString(), dr["APPLICANT_ADD_POSITION"]);
					}
				}
			}
			return retval;
		}
	}
}
