/*
 * Base for the preview windows, supplying request validation, setting lookup and HTML assembly to
 * the fixed and floating subclasses. A subclass calls CheckWindowInfo, then GetPreviewSetting, and
 * assigns the protected part fields that the setting enables. It finally calls the base
 * GetPreviewWindowHTML, which concatenates the parts present. The settings combine one stored
 * procedure row with a QUICK_APPROVE configuration value.
 */
using System.Data;
using System.Data.SqlClient;
using VERMNGLib;
using ZallaRo.FlowER.Logging;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Log;
using Zallaro.Flower.Common.Util;
using Zallaro.Flower.Common.Attribute;

namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// PreviewWindow 的摘要描述。
	/// </summary>
	public abstract class PreviewWindow
	{
		private const string SP_GETPREVIEWFORMINFO = "sp_Facade_GetPreviewFormInfo";

		/// <summary>
		/// 檢查PreviewWindowInfo，這個物件是使用者所提供的
		/// </summary>
		/// <param name="windowInfo">使用者所提供的PreviewWindowInfo</param>
		/// <returns>
		///		true:		PreviewWindowInfo可以正常工作
		///		false:	PreviewWindowInfo不能正常工作
		///	</returns>
		protected bool CheckWindowInfo(PreviewWindowInfo windowInfo)
		{
			// Checks stop at the first failure, so only that one problem is logged; FormApproveID
			// is not checked here.
			if ( windowInfo.FormKind == "" || windowInfo.FormKind == null )
			{
				string s = Log.GetHeaderString();
				s += "\n" + "<ErrorInfor>" + "FormKind is empty or null when getting preview window HTML.\n" + "</ErrorInfor>";

				ZallaRo.FlowER.Logging.LogEntries.WebErrorLogEntry entry = new ZallaRo.FlowER.Logging.LogEntries.WebErrorLogEntry();
				entry.Category = "Web_Error";
				entry.Module = "Approve";
				entry.Level = "Error";
				entry.Message = s;

				ZallaRo.FlowER.Logging.Logger.Write(entry);
					
				return false;
			}

			// FormNo must be positive: 0, the default in PreviewWindowInfo, is rejected, while 1
			// passes.
			if ( windowInfo.FormNo <= 0 )
			{
				string s = Log.GetHeaderString();		
				s += "\n" + "<ErrorInfor>" + "FormNo is less than 0 when getting preview window HTML.\n" + "</ErrorInfor>";

				ZallaRo.FlowER.Logging.LogEntries.WebErrorLogEntry entry = new ZallaRo.FlowER.Logging.LogEntries.WebErrorLogEntry();
				entry.Category = "Web_Error";
				entry.Module = "Approve";
				entry.Level = "Error";
				entry.Message = s;

				ZallaRo.FlowER.Logging.Logger.Write(entry);

				return false;
			}

			if ( windowInfo.LogonRegion == "" || windowInfo.LogonRegion == null )
			{
				string s = Log.GetHeaderString();		
				s += "\n" + "<ErrorInfor>" + "LogonRegion is empty or null when getting preview window HTML.\n" + "</ErrorInfor>";

				ZallaRo.FlowER.Logging.LogEntries.WebErrorLogEntry entry = new ZallaRo.FlowER.Logging.LogEntries.WebErrorLogEntry();
				entry.Category = "Web_Error";
				entry.Module = "Approve";
				entry.Level = "Error";
				entry.Message = s;

				ZallaRo.FlowER.Logging.Logger.Write(entry);

				return false;
			}

			return true;
		}

		/// <summary>
		/// 取得預覽視窗的設定
		/// </summary>
		/// <param name="formKind">表單編號</param>
		/// <param name="formApproveID">該筆簽核編號</param>
		/// <returns>預覽視窗的設定</returns>
		protected PreviewSetting GetPreviewSetting(string formKind, string formApproveID)
		{
			PreviewSetting previewSetting = new PreviewSetting();

			// A new kernel Connection is opened for each lookup.
			Connection connection = new Connection(DatabaseType.Kernal);

			SqlParameter[] param = new SqlParameter[2];
			param[0] = new SqlParameter();
			param[0].ParameterName = "@p_strFormApproveID";
			param[0].Value = formApproveID;
			param[0].Direction = ParameterDirection.Input;
			param[0].SqlDbType = SqlDbType.NVarChar;

			param[1] = new SqlParameter();
			param[1].ParameterName = "@p_strFormKind";
			param[1].Value = formKind;
			param[1].Direction = ParameterDirection.Input;
			param[1].SqlDbType = SqlDbType.NVarChar;

			// The as cast gives null when the call returns anything other than a DataSet, and the
			// next check treats that like no row.
			DataSet dset = connection.ExecuteStoreProcedureQuery(SP_GETPREVIEWFORMINFO, param, ReturnValueType.DataSet) as DataSet;

			// Only the first row of the first table is read; with no row, every flag stays false.
			if ( dset != null && dset.Tables[0].Rows.Count > 0 )
			{
				DataRow row = dset.Tables[0].Rows[0];
			
				// The approve element needs both the QUICK_APPROVE config set to "1" and the row's
				// QUIK_APPROVE column set to "Y". For example, config "1" with column "N" leaves
				// it off.
				bool existQuickApprove = new VERMNGLib.VerConfClass().GetConfig("QUICK_APPROVE") == "1";
				string quickApprove = TableFields.GetStringValue(row["QUIK_APPROVE"], "");
				if ( existQuickApprove && 
					quickApprove == "Y")
				{
					previewSetting.ShowApproveElement = true;
				}

				// These comparisons are exact and case-sensitive, so "y" does not turn a part on.
				string previewShowApplist = TableFields.GetStringValue(row["PREVIEW_SHOWAPPLIST"], "");
				if ( previewShowApplist == "Y" )
				{
					previewSetting.ShowApproveList = true;	
				}

				string previewShowContent = TableFields.GetStringValue(row["PREVIEW_SHOWCONTENT"], "");
				if ( previewShowContent == "Y" )
				{
					previewSetting.ShowFormContent = true;
				}
			}

			return previewSetting;
		}
 
		/// <summary>
		/// Parts are appended in a fixed order: approve element, approve list, then form content. A
		/// null field is skipped, and when no field is set the result is an empty string.
		/// </summary>
		public virtual string GetPreviewWindowHTML(PreviewWindowInfo windowInfo)
		{
			System.Text.StringBuilder html = new System.Text.StringBuilder();

			if ( m_ApproveElement != null )
			{
				html.Append(m_ApproveElement.GetHTML());
			}

			if ( m_ApproveList != null )
			{
				html.Append(m_ApproveList.GetHTML());
			}

			if ( m_FormContent != null )
			{
				html.Append(m_FormContent.GetHTML());
			}

			return html.ToString();
		}

		/// <summary>
		/// 簽核流程
		/// </summary>
		protected ApproveList m_ApproveList = null;

		/// <summary>
		/// 簽核意見
		/// </summary>
		protected ApproveElement m_ApproveElement = null;

		/// <summary>
		/// 表單內容
		/// </summary>
		protected FormContent m_FormContent = null;
	}
}
