/*
 * Wraps one form instance, identified by form kind and form number, and loads its header fields
 * from the database as soon as it is constructed. The constructor runs the header query once, so
 * the read-only properties give a snapshot taken at creation that is never refreshed. The other
 * methods work from their own arguments rather than the loaded fields: one reads a phase ID for an
 * approver ID through an output parameter, and two hand approve-list work to ApproveFacade and
 * PreviewInfo.ApproveList.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Zallaro.Flower.Common.Log;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Util;
using Zallaro.Flower.Common.Info;
using ZallaRo.FlowER.Logging.LogEntries;
using ZallaRo.FlowER.Logging;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// Summary description for FormInstanceFacade.
	/// 每生成一張表單實例，Portal首先會產生一個表單實例門面。用戶可以使用該門面，
	/// 訪問FlowEngine中的成員函數
	/// </summary>
	public class FormInstanceFacade
	{
		/// <summary>
		/// These fields are written only by loadFormInstanceAttribute; when the header query
		/// returns no row, the strings stay null and the two dates keep default(DateTime), which is
		/// DateTime.MinValue.
		/// </summary>
		private string m_strFormKind;
		private string m_strFormFiller;	//申請者
		private string m_strFormApplyer;  //填報人
		private int m_intFormNo=0;
		private string m_strFormStatus;
		//增加申請時間，預計裝機時間，緊急性查詢條件
		private DateTime m_BeginDate;
		private DateTime m_EndDate;
		private string m_strFormPriority;
		//Constructor
		public FormInstanceFacade(string formKind,int formNo)
		{
			this.m_strFormKind=formKind;
			this.m_intFormNo=formNo;

			// The query runs inside the constructor, so a database failure propagates out of the
			// constructor and no instance is created.
			this.loadFormInstanceAttribute(this.m_strFormKind,this.m_intFormNo);
		}

		#region define properties
		//申請者
		public string Filler
		{
			get{return this.m_strFormFiller;}
		}
		//填報人
		public string Applyer
		{
			get{return this.m_strFormApplyer;}
		}
		//緊急程度屬性
		public string Priority
		{
			get{return this.m_strFormPriority;}
		}
		//預計裝機時間屬性
		public DateTime EndDate
		{
			get{return this.m_EndDate;}
		}
		//申請開始時間屬性
		public DateTime BeginDate
		{
			get{return this.m_BeginDate;}
		}
		//表單狀態
		public string FormStatus
		{
			get{return this.m_strFormStatus;}
		}																								
		#endregion define properties

		/// <summary>
		/// Calls sp_Facade_GetFormPhaseIdByFormApproveId with the approver ID as input and reads
		/// the phase ID from the second, output parameter; the fields loaded by the constructor
		/// play no part.
		/// </summary>
		public string GetFormPhaseIdByApproverId(string strformapproveid)
		{
			try
			{
				Connection m_sqlConn = new Connection(DatabaseType.SqlServer);
				SqlParameter[] parms = new SqlParameter[2];
            
				// p_strformapproveid
				parms[0] = new SqlParameter("p_strformapproveid",SqlDbType.NVarChar,2000);
				parms[0].Value = strformapproveid;

				// o_strformphaseid
				parms[1] = new SqlParameter("o_strformphaseid",SqlDbType.NVarChar,2000);

				// A variable-length output parameter needs a size, which is why the 2000-character
				// NVarChar size is given when the parameter is built.
				parms[1].Direction = ParameterDirection.Output;

				m_sqlConn.ExecuteStoreProcedureNonQuery("sp_Facade_GetFormPhaseIdByFormApproveId",parms);

				// A DBNull output becomes null for the caller; any other value is returned as its
				// string form.
				if(parms[1].Value == System.DBNull.Value)
				{
					return null;
				}

				return parms[1].Value.ToString();
			}
			catch(Exception e)
			{
				string errorMessage =  Log.GetHeaderString();
				errorMessage = errorMessage + "\n<ErrorInfor>" + e.ToString() + "\n</ErrorInfor>";

				// The failure is logged under category "General", module "Other", at Error level
				// with the full exception text, and then rethrown, so the caller still receives
				// the exception.
				LogEntry log = new LogEntry();
				log.Category = "General";
				log.Module = "Other";
				log.Level = "Error";
				log.Message = e.ToString();
				Logger.Write(log);

				throw e;
			}
		}


		
		//Function
		//功能：根據FormKind和FormNo在ApplicationRecord中查找相關信息，記錄在屬性字段中
		
		private void loadFormInstanceAttribute(string formKind,int formNo)
		{
			Connection m_sqlConn = new Connection(DatabaseType.SqlServer);
			SqlParameter[] parms = new SqlParameter[2];
			parms[0]= new SqlParameter();
			parms[0].ParameterName = "@strFormKind";
			parms[0].SqlDbType = SqlDbType.NVarChar;
			parms[0].Size = 30;
			parms[0].Direction = ParameterDirection.Input;
			parms[0].Value = formKind;
			parms[1]= new SqlParameter();
			parms[1].ParameterName = "@intFormNo";
			parms[1].SqlDbType = SqlDbType.Int;
			parms[1].Direction = ParameterDirection.Input;
			parms[1].Value = formNo;
			
			DataSet data = (DataSet)m_sqlConn.ExecuteStoreProcedureQuery("sp_Facade_QueryFormHeaderByFormNo",parms,ReturnValueType.DataSet);

			// Only the first row of the first table is read; a null result, no tables or no rows
			// leave every field unchanged, which for a new instance means null strings and
			// MinValue dates.
			if(data != null && data.Tables.Count>0 && data.Tables[0].Rows.Count>0)
			{
				DataRow row = data.Tables[0].Rows[0];			
							
				// ToString on a DBNull column gives an empty string, so a NULL APPLYER, FILLER or
				// FORM_STATUS is stored as "" rather than null.
				m_strFormApplyer = row["APPLYER"].ToString();
				m_strFormFiller  = row["FILLER"].ToString();
				m_strFormStatus  = row["FORM_STATUS"].ToString();

				//增加：申請者、引發申請的開始時間、預計結束時間、表單緊急性獲取。
				if(row["BEGIN_DATE"] != System.DBNull.Value)
				{
					this.m_BeginDate = (DateTime)row["BEGIN_DATE"];
				}
				else
				{
					// A NULL date column is mapped to DateTime.MinValue, so BeginDate and EndDate
					// report MinValue both for a NULL column and when no header row is found.
					this.m_BeginDate = DateTime.MinValue;
				}

				if(row["END_DATE"] != System.DBNull.Value)
				{
					this.m_EndDate = (DateTime)row["END_DATE"];
				}
				else
				{
					this.m_EndDate = DateTime.MinValue;
				}
				
				this.m_strFormPriority = row["PRIORITY"].ToString();
			}
		}

		/// <summary>
		/// 功能：產生流程ApprovList的Script
		/// </summary>
		public string GenerateApprovelistScript(string p_strFormKind, int p_intFormNo, SerialSort p_enumSerialSort, string p_strLogonRegion)
		{
			try
			{
				ApproveFacade appFacade = new ApproveFacade();
				// Forwards to ApproveFacade with the caller's sort order.
				return appFacade.GenerateApprovelistScript(p_strFormKind, p_intFormNo, p_enumSerialSort, p_strLogonRegion);
			}
			catch(Exception ex)
			{
				throw ex;
			}

		}

		public DataSet GetApproverListByFormKindFormNo(string p_strFormKind, int p_intFormNo, SerialSort p_enumSerialSort)
		{
			try
			{
				PreviewInfo.ApproveList ar = new Zallaro.Flower.Facade.PreviewInfo.ApproveList();
			
			
				// Only TimeStamp is passed through; every other SerialSort value is replaced by
				// Asc, so the DataSet comes back either in timestamp order or ascending.
				if( p_enumSerialSort == SerialSort.TimeStamp )
				{
					return ar.GetApproveList(p_strFormKind, p_intFormNo, SerialSort.TimeStamp);
				}
				else
				{
					return ar.GetApproveList(p_strFormKind, p_intFormNo, SerialSort.Asc);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

	}
}
