/*
 * Renders the data fields of one form as HTML through FormContent.xsl. GetHTML takes the cached
 * stylesheet from GetTransfer and the document from GetXML. GetXML wraps the Fields block from
 * GetXMLFormContent and a localized section title in a Form_Content root. GetXMLFormContent walks
 * every table, row and column that FormFacade.GetFormContent returns and writes one Field with a
 * Name and a Value per cell. Rendering errors are written to the Web_Error log and produce an
 * empty string.
 */
using System;
using System.Xml;
using System.Data;
using System.Xml.Xsl;
using Zallaro.Flower.Common.Database;
using System.Text;
using System.Web;
using Zallaro.Flower.Common.Util;
using Zallaro.Flower.Common.Log;
using ZallaRo.FlowER.Logging;
using ZallaRo.FlowER.Logging.LogEntries;
using Zallaro.Flower.Common.Language;

namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// FormContent 的摘要描述。
	/// </summary>
	public class FormContent :IPreviewXMLObject
	{
		protected string m_FormKind					=	"";
		protected int m_FormNo						=	0;
		protected string m_LogonRegion				=	"";
		/// <summary>
		/// Compiled stylesheet shared by all instances, loaded on the first GetTransfer call.
		/// </summary>
		protected static XslTransform ms_XslTransfer = null;

		protected Zallaro.Flower.Common.Util.SerialSort m_SortType = Common.Util.SerialSort.ASC ;
		protected Zallaro.Flower.Common.Util.RenderType m_RepresentType = Common.Util.RenderType.PreView;


		public FormContent(string formKind , int formNo , string logonRegion, SerialSort sortType , RenderType representType)
		{
			m_FormKind = formKind;
			m_FormNo = formNo;
			m_LogonRegion = logonRegion;
			m_SortType = sortType;
			m_RepresentType = representType;
		}
		#region IPreviewXMLObject 成員
		public virtual string GetXML()
		{
			string xmlFormContent = GetXMLFormContent(m_FormKind , m_FormNo);
			string xmlFormContentMutiLanguage = GetMutiLanguage(m_LogonRegion );
			string strReturn = "<Form_Content>";
			// The title is added only when GetFormContent returned at least one table; a table
			// with no rows still counts, because it yields an empty Fields element.
			if( xmlFormContent != "" )
			{
				strReturn = strReturn + xmlFormContent;
				strReturn = strReturn + xmlFormContentMutiLanguage;
			}
			strReturn = strReturn + "</Form_Content>";
			return strReturn;
		}
		public virtual string GetXSL()
		{
			string path = System.AppDomain.CurrentDomain.BaseDirectory;
			string fileName = path + "xsl\\FormContent.xsl";

			XmlDocument xsl			=	new XmlDocument();
			xsl.Load( fileName );
			return xsl.InnerXml;
		}
		public virtual XslTransform GetTransfer()
		{

			if( ms_XslTransfer == null)
			{
				string path = System.AppDomain.CurrentDomain.BaseDirectory;
				string fileName = path + "xsl\\FormContent.xsl";
				// The null test is made again inside the lock, and the field is set only once the
				// transform is loaded, so no thread sees it half loaded.
				lock(typeof(FormContent))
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

				return Zallaro.Flower.Common.Util.PreviewXMLHelp.TranferXMLToXSL(transfer ,this.GetXML() , m_RepresentType);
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

				return "";
			}
		}
		#endregion


		//查詢表單內容XML------------------------------------------------------
		public string GetXMLFormContent(string formKind, int formNo)
		{			
			// Holds the current table's column count, not an index.
			int intColIdx	=	0;
			int intColOut	=	0;

			StringBuilder strXML = new StringBuilder();
			string strColNm = "";
			string strColFl = "";
			string strColVl = "";

			FormFacade formFacade = new FormFacade();

			DataSet dsFormData	=	formFacade.GetFormContent (formKind, formNo);
			//根據不同表單添期的內容Data得到DataSet,循環自動排列
			if ((dsFormData != null) && (dsFormData.Tables.Count > 0))
			{
				strXML.Append("<Fields>");
				// Fields from all tables go into one flat list, in table order.
				foreach( DataTable curDataTable in dsFormData.Tables )
				{
					intColIdx	=	curDataTable.Columns.Count;
					int intRowCount = curDataTable.Rows.Count;
					for( int rowIdx =0 ; rowIdx < intRowCount ; rowIdx++)
					{
						DataRow dr = curDataTable.Rows[rowIdx];
						for( int colIdx = 0 ; colIdx < intColIdx ; colIdx ++)
						{
							strColNm = curDataTable.Columns[colIdx].Caption;

							//截取H標記，沒有該標記返回－1
							intColOut = strColNm.IndexOf("@");
							// Text after the first "@" is the displayed name; for example, caption
							// "H1@Amount" shows as "Amount", and "A@B@C" shows as "B@C".
							if (intColOut != -1) 
							{
								//輸出列名，H標記後
								strColFl = strColNm.Substring(intColOut + 1 , strColNm.Length - intColOut - 1);
							}
							else
							{
								strColFl = strColNm;
							}

							// The value is read using the full caption, including any part before
							// "@".
							strColVl = TableFields.GetStringValue(dr[strColNm] , "");

							if( curDataTable.Columns[colIdx].DataType == typeof(DateTime)  )
							{
								// Date columns are reformatted with the "d" pattern unless their
								// string form is empty.
								strColVl = strColVl == "" ? "" : DateHelp.FormatObjtoDate(dr[strColNm] , "d");
							}

							// Only the value is HTML-encoded; the name keeps any markup from the
							// caption or from the numbering below.
							strColVl = HttpUtility.HtmlEncode(strColVl);

							// In tables with several rows, the first column of each row is
							// numbered and the rest are indented. For example, with 3 rows, the
							// first column of the second row shows as "2. Name". This text goes
							// inside CDATA, so the &nbsp; entities reach the stylesheet unparsed.
							if( intRowCount > 1 )
							{
								if( colIdx == 0)
								{
									strColFl = (rowIdx + 1).ToString() + ". " + strColFl;
								}
								else
								{
									strColFl = "&nbsp;&nbsp;&nbsp;&nbsp;" + strColFl;
								}
							}

							// Each cell becomes one Field; for example, a table of 2 rows and 3
							// columns adds 6 Fields.
							strXML.Append("<Field>");
							//Name...
							strXML.Append("<Name><![CDATA[");
							strXML.Append(strColFl);
							strXML.Append("]]></Name>");
							//Value...
							strXML.Append("<Value><![CDATA[");
							strXML.Append(strColVl);
							strXML.Append("]]></Value>");
							strXML.Append("</Field>");
						}
					}
				}
				strXML.Append("</Fields>");
			}
			return strXML.ToString();
		}

		public string GetMutiLanguage(string logonRegion  )
		{
			string resLanguage = ""; 
			resLanguage = CommonResource.GetValue(logonRegion , 1024);
			// The label ends up nested as Multi_Language_Field/Form_Content inside the
			// Form_Content root that GetXML builds.
			resLanguage = "<Form_Content>" + resLanguage + "</Form_Content>";
			//Multi Language Field...
			string xmlMulti = "<Multi_Language_Field>" + resLanguage + "</Multi_Language_Field>";
			return xmlMulti;
		}


	}
}
