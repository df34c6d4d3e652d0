/*
 * Renders the approve/reject choice block of a form preview. GetXML wraps an approve ID and three
 * localized captions in an Approve_Element document, and GetHTML runs it through
 * ApproveElement.xsl from the xsl folder of the application base directory. The compiled
 * stylesheet is loaded once into a static field and shared by every instance. Any failure during
 * rendering is written to the Web_Error log and yields an empty string, so callers never see the
 * exception.
 */
using System;
using System.IO;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Language;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using Zallaro.Flower.Common.Util;
using Zallaro.Flower.Common.Log;
using ZallaRo.FlowER.Logging;
using ZallaRo.FlowER.Logging.LogEntries;
namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// ApproveElement 的摘要描述。
	/// </summary>
	public class ApproveElement :IPreviewXMLObject
	{
		protected string	m_FormApproveID		=	"";
		protected string	m_LogonRegion		=	"";
		/// <summary>
		/// Compiled stylesheet cache, filled on the first GetTransfer call and kept for the life of
		/// the AppDomain.
		/// </summary>
		protected static XslTransform ms_XslTransfer = null;
		
		public ApproveElement(string formApproveID, string logonRegion )
		{
			m_FormApproveID = formApproveID;
			m_LogonRegion = logonRegion;

		}
		#region IPreviewXMLObject 成員

		public string GetXML()
		{
			string xmlApproveMutiLanguage = GetMutiLanguage(m_LogonRegion );
			// The approve ID goes into the single-quoted attribute unescaped, so it must hold no
			// quote, < or & characters for LoadXml to accept the document.
			string strXML = "<Approve_Element ApproveID = '" + m_FormApproveID + "'>" + xmlApproveMutiLanguage + "</Approve_Element>";
			return strXML;
		}
		public string GetXSL()
		{
			string path = System.AppDomain.CurrentDomain.BaseDirectory;
			string fileName = path + "xsl\\ApproveElement.xsl";

			XmlDocument xsl			=	new XmlDocument();
			// Reads the stylesheet text from disk on each call, without using the cached
			// transform.
			xsl.Load( fileName );
			return xsl.InnerXml;			
		}
		
		public virtual XslTransform GetTransfer()
		{
			if( ms_XslTransfer == null)
			{
				string path = System.AppDomain.CurrentDomain.BaseDirectory;
				string fileName = path + "xsl\\ApproveElement.xsl";
				// The null test is made again inside the lock, and the field is set only once the
				// transform is loaded, so no thread sees it half loaded.
				lock(typeof(ApproveElement))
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
		

		public string GetHTML()
		{
			try
			{
				XslTransform transfer = GetTransfer();

				XmlDocument	xmlDoc		=	new XmlDocument();
				xmlDoc.LoadXml(this.GetXML());
  
				StringWriter tw = new StringWriter();			
				// Unlike ApproveList and FormContent, this transforms directly rather than through
				// PreviewXMLHelp, so no render type applies.
				transfer.Transform(xmlDoc , null ,tw, new XmlUrlResolver());

				string xmlReturn	=	tw.ToString();
				tw.Close();

				xmlDoc = null;
				return xmlReturn;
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

				// The error has been logged, so the caller receives empty output instead of the
				// exception.
				return "";
			}

		}
		
		protected string GetMutiLanguage(string logonRegion  )
		{
			string xmlApprove = "";
			string xmlReject = "";
			string xmlPrompt = "";

			//Approve...
			xmlApprove = CommonResource.GetValue(logonRegion , 1020);
			xmlApprove = "<Approve_Yes>" + xmlApprove + "</Approve_Yes>";
			//Reject...
			xmlReject = CommonResource.GetValue(logonRegion , 1021);
			xmlReject = "<Approve_No>" + xmlReject + "</Approve_No>";
			//Info...
			xmlPrompt = CommonResource.GetValue(logonRegion, 200315 );
			// Only the prompt is wrapped in CDATA; the approve and reject captions go in as raw
			// text and must already be valid XML content.
			xmlPrompt = "<Prompt><![CDATA[" + xmlPrompt + "]]></Prompt>";

			string resLanguage = "";
			resLanguage = resLanguage + "<Multi_Language_Field>";
			resLanguage = resLanguage + xmlPrompt;
			resLanguage = resLanguage + xmlApprove;
			resLanguage = resLanguage + xmlReject;
			resLanguage = resLanguage + "</Multi_Language_Field>";

			return resLanguage;

		}
		#endregion
	}
}
