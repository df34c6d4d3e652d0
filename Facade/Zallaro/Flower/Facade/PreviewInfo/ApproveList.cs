/*
 * Builds the approval history of one form as XML and renders it to HTML through ApproveList.xsl.
 * GetHTML takes the cached stylesheet from GetTransfer and the document from GetXML, which calls
 * GetXMLApproveList. That method takes its rows from GetApproveList, a stored procedure call here
 * that AddApproverApproveList overrides to read session data instead. Each row becomes an
 * APPROVE_ROW whose child elements are named after the column captions, and localized column
 * labels are appended after the rows. Rendering errors are logged and answered with a fixed HTML
 * table announcing the exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Util;
using ZallaRo.FlowER.Logging;
using ZallaRo.FlowER.Logging.LogEntries;
using Zallaro.Flower.Common.Log;
using Zallaro.Flower.Common.Language;

namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// ApproveList 的摘要描述。
	/// </summary>
	public class ApproveList :IPreviewXMLObject
	{
		/// <summary>
		/// Stored procedure called by GetApproveList with form kind, form number and sort order
		/// name.
		/// </summary>
		private const string SP_ALLAPPROVELIST  = "sp_Facade_QueryApproveListByFormKind_FormNo";
		
		protected string m_FormKind					=	"";
		protected int m_FormNo						=	0;
		protected string m_LogonRegion				=	"";
		/// <summary>
		/// Static, so it is shared by ApproveList and AddApproverApproveList, which both use
		/// ApproveList.xsl through the inherited GetTransfer.
		/// </summary>
		protected static XslTransform ms_XslTransfer = null;

		/// <summary>
		/// Defaults kept when the parameterless constructor runs and nothing sets the fields
		/// afterwards.
		/// </summary>
		protected Zallaro.Flower.Common.Util.SerialSort m_SortType = Common.Util.SerialSort.ASC ;
		protected Zallaro.Flower.Common.Util.RenderType m_RepresentType = Common.Util.RenderType.PreView;

		public ApproveList(string formKind , int formNo , string logonRegion, Zallaro.Flower.Common.Util.SerialSort sortType, Zallaro.Flower.Common.Util.RenderType representType)
		{
			m_FormKind = formKind;
			m_FormNo = formNo;
			m_LogonRegion = logonRegion;
			m_SortType = sortType;
			m_RepresentType = representType;
		}
		/// <summary>
		/// Called implicitly by AddApproverApproveList, whose own constructor then sets every
		/// field.
		/// </summary>
		public ApproveList()
		{
		}


		#region IPreviewXMLObject 成員
		public virtual string GetXML()
		{
			string xmlApproveList = GetXMLApproveList(m_LogonRegion , m_FormKind , m_FormNo, m_SortType);
			string xmlApproveMutiLanguage = GetMutiLanguage(m_LogonRegion );
			string strReturn = "<APPROVE_LIST>";
			// GetXMLApproveList returns an empty string only when there is no DataSet or no table,
			// and then the output is an empty APPROVE_LIST with no labels. A table with zero rows
			// still yields <APPROVE_ROWS></APPROVE_ROWS>, so the labels are added.
			if( xmlApproveList != "" )
			{
				strReturn = strReturn + xmlApproveList;
				strReturn = strReturn + xmlApproveMutiLanguage;
				 
			}
			strReturn = strReturn + "</APPROVE_LIST>";
			return strReturn;
		}

		public virtual string GetXSL()
		{
			string path = System.AppDomain.CurrentDomain.BaseDirectory;
			string fileName = path + "xsl/ApproveList.xsl";

			XmlDocument xsl			=	new XmlDocument();
			xsl.Load( fileName );
			return xsl.InnerXml;	
		}

		public virtual XslTransform GetTransfer()
		{
			// The null test is made again inside the lock, and the field is set only once the
			// transform is loaded, so one thread builds it and no thread sees it half loaded.
			if( ms_XslTransfer == null)
			{
				string path = System.AppDomain.CurrentDomain.BaseDirectory;
				string fileName = path + "xsl/ApproveList.xsl";
				lock(typeof(ApproveList))
				{
					if( ms_XslTransfer == null)
					{
						XslTransform transfer = new XslTransform();
						transfer.Load( fileName );
						ms_XslTransfer = transfer;
					}
				}
			}
			return ms_XslTransfer;
		}
		

		public virtual string GetHTML()
		{
			try
			{
				XslTransform transfer = GetTransfer();
				return PreviewXMLHelp.TranferXMLToXSL(transfer ,this.GetXML() , m_RepresentType);
			}
			catch( Exception e)
			{
                string	strMessage;
				strMessage = Log.GetHeaderString();
				strMessage += "\n<ErrorInfor>" + e.ToString() + "\n</ErrorInfor>";  

                WebErrorLogEntry Entry = new WebErrorLogEntry();
                Entry.Category = "Web_Error";
                Entry.Module ="Approve";
                Entry.Level = "Error";
                Entry.Message = strMessage;
                Logger.Write(Entry);

				// After logging, the caller receives this fixed HTML table instead of the
				// exception.
				return "<table border=\"0\" cellpadding=\"0\" width=\"100%\" id=\"ExceptionApproveList\" class=\"TablePreviewAppList_FixedPreview\"><tr><td><font style=\"font-size: 10pt; color: #000000; font-family: Arial,Helvetica\">Approval List Exception.</font></td></tr></table>";
			}

		}
		#endregion

		
		
		//查詢表單簽核列表XML
		public virtual string GetXMLApproveList(string logonRegion ,string formKind , int formNo, Zallaro.Flower.Common.Util.SerialSort sortType)
		{
			
			StringBuilder strXML = new StringBuilder();

			//查詢應簽核人員列表
			DataSet dsApproveList	= GetApproveList(formKind, formNo, sortType);
			// Only the first table is serialized; a null DataSet or one without tables produces an
			// empty string.
			if ((dsApproveList != null) && (dsApproveList.Tables.Count > 0))
			{
				strXML.Append("<APPROVE_ROWS>");
				foreach( DataRow dataRow in dsApproveList.Tables[0].Rows)
				{
                    strXML.Append("<APPROVE_ROW>");
					for( int i=0;i<dsApproveList.Tables[0].Columns.Count;i++)
					{
						// The caption becomes the element name unchanged, so each caption has to
						// be a valid XML name.
						string strFieldName = dsApproveList.Tables[0].Columns[i].Caption;						
						string strFieldValue = TableFields.GetStringValue((dataRow[i]) ,"");
                        // Values are HTML-encoded before line breaks become <br>, so the only
                        // markup in a value comes from the breaks. For example, "a & b\r\nc"
                        // becomes "a &amp; b<br>c" inside the CDATA.
                        strFieldValue = HttpContext.Current.Server.HtmlEncode(strFieldValue);
                        strFieldValue = strFieldValue.Replace("\r\n", "<br>");

						//fm_form_approve 的欄位轉成Value
						if(strFieldName.ToUpper() == Zallaro.Flower.Common.Database.Table.FM_Form_Approve.APP_VALUE)
						{
							// The lookup receives the already encoded value, because encoding runs
							// first.
							strFieldValue = FormFacade.GetApproveValue(logonRegion, strFieldValue);
						}

						// A non-empty END_DATE is reformatted for list display; an empty one stays
						// empty.
						if(strFieldName.ToUpper() == Zallaro.Flower.Common.Database.Table.FM_Form_Approve.END_DATE)
						{
							if (strFieldValue=="")
							{
								strFieldValue = "";
							}
							else
							{
								strFieldValue = DateHelp.FormatObjtoDateForList(strFieldValue,"");
							}
						}

						strXML.Append("<"+strFieldName+">");
						strXML.Append("<![CDATA["+ strFieldValue +"]]>");
						strXML.Append("</"+strFieldName+">");
					
					}

				strXML.Append("</APPROVE_ROW>");
				}
				strXML.Append("</APPROVE_ROWS>");
			}
            #region  writeErrorlog for approve list xml error

            // Diagnostic switch: "*" logs the XML for every form kind, and any other value logs it
            // only for that form kind, ignoring case. The log entry gets a timestamp line; the
            // returned XML is left as it is.
            string strApproveListLog = System.Configuration.ConfigurationSettings.AppSettings["ApproveListLog"];
            // The XML is logged at Error level even when it is empty, because this block runs
            // whether or not any rows were found.
            if (strApproveListLog != null)
            {
                if (strApproveListLog == "*" || formKind.ToLower() == strApproveListLog.ToLower())
                {
                    WebErrorLogEntry Entry = new WebErrorLogEntry();
                    Entry.Category = "Web_Error";
                    Entry.Module = "Approve";
                    Entry.Level = "Error";
                    Entry.Message = "ApproveListLog:" + strXML.ToString() + "\n" + "Time:" + System.DateTime.Now.ToString("g");
                    Logger.Write(Entry);
                }
            }
            #endregion		
			return strXML.ToString();

		}
		//查詢狀態列表
		public virtual DataSet GetApproveList(string formKind ,int formNo ,Zallaro.Flower.Common.Util.SerialSort sortType)
		{
			Connection objConnection = new Connection();

			#region 準備查詢SQL語句參數...
			SqlParameter[] objParameter = new SqlParameter[3];

			objParameter[0] = new SqlParameter();				
			objParameter[0].ParameterName = "@p_strformKind";
			objParameter[0].Direction = ParameterDirection.Input; 
			objParameter[0].SqlDbType = System.Data.SqlDbType.NVarChar;
			// A null form kind is sent as an empty string.
			objParameter[0].Value = formKind == null ? "" : formKind; 

			objParameter[1] = new SqlParameter();				
			objParameter[1].ParameterName = "@p_intformNo";
			objParameter[1].Direction = ParameterDirection.Input; 
			objParameter[1].SqlDbType = System.Data.SqlDbType.Int;
			objParameter[1].Value = formNo;

			objParameter[2] = new SqlParameter();				
			objParameter[2].ParameterName = "@p_strOrderType";
			objParameter[2].Direction = ParameterDirection.Input; 
			objParameter[2].SqlDbType = System.Data.SqlDbType.NVarChar;
			// The enum member name is sent; for example, SerialSort.ASC becomes "ASC".
			objParameter[2].Value = sortType.ToString(); 

			#endregion
			
			// The procedure's result is returned as is; GetXMLApproveList reads only its first
			// table.
			return objConnection.ExecuteStoreProcedure(SP_ALLAPPROVELIST,objParameter);
		}
		//查詢多語種欄位
		protected string GetMutiLanguage(string logonRegion  )
		{
			string localeApproverName = "";
			string localeApprover = "";
			string localeApproveRole = "";
			string localeApproveResult = "";
			string localeApproveDate = "";
			string localeRemark = "";
			string localeAssignReason = "";
			string resLanguage = "";

			//AgentFor
			localeApproverName = CommonResource.GetValue(logonRegion , 1173);
			localeApproverName = "<AGENT_FOR>" + localeApproverName + "</AGENT_FOR>";
			//Approver
			localeApprover = CommonResource.GetValue(logonRegion , 1016);
			localeApprover = "<APPROVER>" + localeApprover + "</APPROVER>";
			//ApproveRole
			localeApproveRole = CommonResource.GetValue(logonRegion , 1070);
			localeApproveRole = "<APPROVER_ROLE>" + localeApproveRole + "</APPROVER_ROLE>";
			//ApproveResult
			localeApproveResult = CommonResource.GetValue(logonRegion , 1017);
			localeApproveResult = "<APPROVE_RESULT>" + localeApproveResult + "</APPROVE_RESULT>";
			//ApproveDate
			localeApproveDate = CommonResource.GetValue(logonRegion , 1018);
			localeApproveDate = "<APPROVE_DATE>" + localeApproveDate + "</APPROVE_DATE>";
			//Remark
			localeRemark = CommonResource.GetValue(logonRegion , 1019);
			localeRemark = "<APPROVE_CONTENT>" + localeRemark + "</APPROVE_CONTENT>";
			//AssignReason
			localeAssignReason = CommonResource.GetValue(logonRegion , 1113);
			localeAssignReason = "<ASSIGN_REASON>" + localeAssignReason + "</ASSIGN_REASON>";

			// Labels are emitted in a fixed order under MULTI_LANGUAGE_FIELD, and their text is
			// inserted without escaping.
			resLanguage = resLanguage + "<MULTI_LANGUAGE_FIELD>";
			resLanguage = resLanguage + localeApproverName;
			resLanguage = resLanguage + localeApprover;
			resLanguage = resLanguage + localeApproveRole;
			resLanguage = resLanguage + localeApproveResult;
			resLanguage = resLanguage + localeApproveDate;
			resLanguage = resLanguage + localeRemark;
			resLanguage = resLanguage + localeAssignReason;
			resLanguage = resLanguage + "</MULTI_LANGUAGE_FIELD>";
			return resLanguage;

		}

        /// <summary>
        /// GetApproveListTimeStamp
        /// </summary>
        /// <param name="formKind"></param>
        /// <param name="formNo"></param>
        /// <returns></returns>
        public static DataSet GetApproveListTimeStamp(string formKind, int formNo)
        {
            // Unlike in GetApproveList, the parameter types are inferred from the values, so
            // formNo goes out as an int under the name @strFormNo.
            Connection objConnection = new Connection();

            SqlParameter[] sqlParameters = 
                new SqlParameter[]{
                                      new SqlParameter("@strFormKind", formKind),
                                      new SqlParameter("@strFormNo",formNo)
                                  };

            return objConnection.ExecuteStoreProcedure("usp_Facade_GetApproveListTimeStamp", sqlParameters);

        }
	
	}
}
