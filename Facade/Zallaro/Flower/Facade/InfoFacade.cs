/*
 * Turns workflow events such as agent setup, forwarding, hurry, withdraw and rollback into mail
 * tasks stored in the database instead of sending mail directly. Each public mail method picks a
 * source label and a MailType and calls one of the private SendMail overloads, which writes an
 * Info entry to the "Web_Info" log and then calls AddTaskToDB. AddTaskToDB maps the MailType to an
 * upper-case code through GetMailType and runs the send-mail stored procedure; a type with no code
 * returns false without a database call. EngineError and GetMailLink stand apart: one sends an
 * error notice through FunctionNotification, the other reads a link path for a form kind and mail
 * type.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using ZallaRo.FlowER.Logging.LogEntries;
using ZallaRo.FlowER.Logging;
using Zallaro.Flower.Common.Database;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// Summary description for InfoFacade.
	/// </summary>
	public class InfoFacade
	{
		private const string SP_INFOMODEL_SENDMAIL="dbo.sp_InfoModel_SendMail";
		private const string SP_FACADE_ADDMAILTASK="SP_FACADE_ADDMAILTASK";
		private const string SP_INFORMODEL_GETMAILLINK="usp_InfoModel_GetLinkPathByMailType";
		private Connection conKernal=new Connection(DatabaseType.SqlServer);
		public InfoFacade()
		{
		}

		/// <summary>
		/// 發送組織委托信
		/// </summary>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_intFormNo">表單編號</param>
		/// <param name="p_strFormApproveID">審批節點編號</param>
		/// <param name="p_strSendID">操作人ID</param>
		/// <returns></returns>
		public bool AgentMailForAssistant(string p_strFormKind,int p_intFormNo,string p_strFormApproveID,string p_strSendID,string p_receiverId)
		{
			// The seven-argument SendMail is used here, so both the log line and the stored task
			// carry the approve node and the receiver.
			return SendMail("Agent Mail",p_strFormKind,p_intFormNo,p_strFormApproveID,MailType.AgentSet,p_strSendID,p_receiverId);

		}
		
		/// <summary>
		/// 發送轉發信件.
		/// </summary>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_intFormNo">表單編號</param>
		/// <param name="p_strSendID">操作人ID</param>
		/// <param name="p_strReceiverID">接收人ID</param>
		/// <returns></returns>
		public bool ForwardApplyMail(string p_strFormKind,int p_intFormNo,string p_strSendID,string p_strReceiverID,string p_strCCReason)
		{
			// Forwarding an application has no approve node, so an empty approve ID is sent; the
			// CC reason goes through the eight-argument overload and is stored as
			// @strOptionColumn.
			return SendMail("Forward Apply Mail",p_strFormKind,p_intFormNo,"",MailType.Forward,p_strSendID,p_strReceiverID,p_strCCReason);
		}
		/// <summary>
		/// 發送轉發信件.
		/// </summary>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_intFormNo">表單編號</param>
		/// <param name="p_strSendID">操作人ID</param>
		/// <param name="p_strReceiverID">接收人ID</param>
		/// <returns></returns>
		public bool ForwardApproveMail(string p_strFormKind,int p_intFormNo,string p_strFormApproveID,string p_strSendID,string p_strReceiverID,string p_strCCReason)
		{
			return SendMail("Forward Approve Mail",p_strFormKind,p_intFormNo,p_strFormApproveID,MailType.Forward,p_strSendID,p_strReceiverID,p_strCCReason);
		}
		
		/// <summary>
		/// 發送催審信件
		/// </summary>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_intFormNo">表單編號</param>
		/// <param name="p_strFormApproveID">審批節點編號</param>
		/// <param name="p_strSendID">操作人ID</param>
		/// <returns></returns>
		public bool HurryApproveMail(string p_strFormKind,int p_intFormNo,string p_strFormApproveID,string p_strSendID)
		{	
			// The hurry limit comes back from EngineFacade as a string, and an empty string means
			// there is no limit and the task is always queued.
			EngineFacade engineFacade = new EngineFacade();
			string limitTime = engineFacade.GetHurryLimit(p_strFormKind, p_intFormNo);
			if(limitTime != "")
			{
				DateTime now = DateTime.Now;
				DateTime dtmLimitTime = DateTime.Parse(limitTime);
				// While the current time is still before the limit, no task is written and false
				// is returned; for example a limit of 18:00 today blocks a request at 17:30 but
				// lets one at 18:00 or later through. DateTime.Parse throws if the string is not a
				// date.
				if(now.CompareTo(dtmLimitTime) <0)
				{
					return false;
				}
			}
			// The six-argument overload queues the task with an empty approve ID and an empty
			// receiver ID.
			return SendMail("Hurry Approve Mail",p_strFormKind,p_intFormNo,MailType.Hurry,p_strSendID,"");
		}
		
		/// <summary>
		/// 發送撤銷信件
		/// </summary>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_intFormNo">表單編號</param>
		/// <param name="p_strSendID">操作人ID</param>
		/// <returns></returns>
		public bool WithdrawMail(string p_strFormKind,int p_intFormNo,string p_strSendID)
		{	
			// Withdraw mail uses the same overload, so its task also has no approve node and no
			// receiver.
			return SendMail("Withdraw Mail",p_strFormKind,p_intFormNo,MailType.Withdraw,p_strSendID,"");
		}		
		/// <summary>
		/// 發送否決信件
		/// </summary>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_intFormNo">表單編號</param>
		/// <param name="p_strFormApproveID"></param>
		/// <param name="p_strSendID">操作人ID</param>
		/// <returns></returns>
		public bool RollbackMail(string p_strFormKind,int p_intFormNo,string p_strFormApproveID,string p_strSendID)
		{
			return SendMail("Rollback Mail",p_strFormKind,p_intFormNo,p_strFormApproveID,MailType.Forward,p_strSendID,"");
		}

		//SendMail Subs-function
		private bool SendMail(string p_strSource,string p_strFormKind,int p_intFormNo,string p_strFormApproveID,MailType p_strMailType,string p_strSendID,string p_strReceiverID,string p_strCCReason)
		{
			//write to log
			WebInfoLogEntry log = new WebInfoLogEntry();
			log.Category="Web_Info";
			log.Module="Other";
			log.Level="Info";
			// Arguments are joined with "/" in a fixed order and the MailType prints as its member
			// name; for form kind LEAVE, number 12, no approve ID, sender u1, receiver u2 and
			// reason r, a forward logs "Source: Forward Apply Mail; Parameters:
			// LEAVE/12//Forward/u1/u2/r".
			log.Message = "Source: " + p_strSource + "; Parameters: " + p_strFormKind + "/" + p_intFormNo.ToString() + "/" + p_strFormApproveID + "/" + p_strMailType + "/" + p_strSendID + "/" + p_strReceiverID + "/" + p_strCCReason;
			// The log entry is written before the database call, so an Info entry exists even when
			// AddTaskToDB then returns false or throws.
			Logger.Write(log);

			return AddTaskToDB(p_strFormKind,p_intFormNo,p_strFormApproveID,p_strMailType,p_strSendID,p_strReceiverID,p_strCCReason);
		}
		private bool SendMail(string p_strSource,string p_strFormKind,int p_intFormNo,string p_strFormApproveID,MailType p_strMailType,string p_strSendID,string p_strReceiverID)
		{			
			//write to log
			WebInfoLogEntry log = new WebInfoLogEntry();
			log.Category="Web_Info";
			log.Module="Other";
			log.Level="Info";
			log.Message = "Source: " + p_strSource + "; Parameters: " + p_strFormKind + "/" + p_intFormNo.ToString() + "/" + p_strFormApproveID + "/" + p_strMailType + "/" + p_strSendID + "/" + p_strReceiverID;
			Logger.Write(log);
				
			return AddTaskToDB(p_strFormKind,p_intFormNo,p_strFormApproveID,p_strMailType,p_strSendID,p_strReceiverID);
		}
		private bool SendMail(string p_strSource,string p_strFormKind,int p_intFormNo,MailType p_strMailType,string p_strSendID,string p_strReceiverID)
		{			
			//write to log
			WebInfoLogEntry log = new WebInfoLogEntry();
			log.Category="Web_Info";
			log.Module="Other";
			log.Level="Info";
			log.Message = "Source: " + p_strSource + "; Parameters: " + p_strFormKind + "/" + p_intFormNo.ToString()  + "/" + p_strMailType + "/" + p_strSendID + "/"   + p_strReceiverID;
			Logger.Write(log);

			return AddTaskToDB(p_strFormKind,p_intFormNo,"",p_strMailType,p_strSendID,p_strReceiverID);
		}
		private bool SendMail(string p_strSource,string p_strFormKind,MailType p_strMailType,string p_strSendID,string p_strReceiverID)
		{			
			//write to log
			WebInfoLogEntry log = new WebInfoLogEntry();
			log.Category="Web_Info";
			log.Module="Other";
			log.Level="Info";
			log.Message = "Source: " + p_strSource + "; Parameters: " + p_strFormKind + "/" + p_strMailType + "/" + p_strSendID + "/" + p_strReceiverID;
			Logger.Write(log);

			// With no form number available, the task is stored with form number 0 and an empty
			// approve ID.
			return AddTaskToDB(p_strFormKind,0,"",p_strMailType,p_strSendID,p_strReceiverID);
		}

		/// <summary>
		/// Returns true once FunctionNotification.FunctionMailSend has returned, whatever bool it
		/// gave; only an exception gives false, and both catch blocks log it the same way under
		/// "General" at Error level.
		/// </summary>
		public bool EngineError(string strMailSubject,string strMailContent) 
		{
			try
			{		
				FunctionNotification function = new FunctionNotification();
				function.FunctionMailSend("EngineError",strMailSubject,strMailContent);
			}
			catch(SqlException ex)
			{
				LogEntry log = new LogEntry();
				log.Category="General";
				log.Module="Other";
				log.Level="Error";
				log.Message="InfoModel Engine Error Notify:  " + "\n" + ex.ToString();
				Logger.Write(log);
				return false;
			}
			catch(Exception ex)
			{
				LogEntry log = new LogEntry();
				log.Category="General";
				log.Module="Other";
				log.Level="Error";
				log.Message="InfoModel Engine Error Notify:  " + "\n" + ex.ToString();
				Logger.Write(log);
				return false;
			}
			return true;
		}
	
		/// <summary>
		/// 添加到數據庫
		/// </summary>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_intFormNo">表單編號</param>
		/// <param name="p_strFormApproveID">審批節點編號</param>
		/// <param name="p_strMailType">郵件類型</param>
		/// <param name="p_strSendID">操作人</param>
		/// <param name="p_strReceiverID">接收人</param>
		/// <returns></returns>
		private bool AddTaskToDB(string p_strFormKind,int p_intFormNo,string p_strFormApproveID,MailType p_strMailType,string p_strSendID,string p_strReceiverID)
		{			
			string strMailType="";

			// GetMailType returns "" for any MailType it does not list, and that empty code stops
			// the task here with false before a connection is made.
			strMailType=GetMailType(p_strMailType);

			if( strMailType == "" )
			{
				return false;
			}
			
			Connection conn= new Connection  (DatabaseType.SqlServer);
			// The SqlParameter(name, value) constructor infers each database type from its value,
			// so the form number goes as an int and the strings as NVarChar.
			SqlParameter[] parms={
									 new SqlParameter("@strForm_Kind",p_strFormKind),
									 new SqlParameter("@intForm_No",p_intFormNo),
									 new SqlParameter("@strForm_Approve_ID",p_strFormApproveID),
									 new SqlParameter("@strMailType",strMailType),
									 new SqlParameter("@strSend_ID",p_strSendID),
									 new SqlParameter("@strReceiverID",p_strReceiverID)
								 };
			return conn.ExecuteStoreProcedureNonQuery (SP_INFOMODEL_SENDMAIL ,parms );
		}
		private bool AddTaskToDB(string p_strFormKind,int p_intFormNo,string p_strFormApproveID,MailType p_strMailType,string p_strSendID,string p_strReceiverID,string p_strCCReason)
		{			
			string strMailType="";

			strMailType=GetMailType(p_strMailType);

			if( strMailType == "" )
			{
				return false;
			}
			
			Connection conn= new Connection  (DatabaseType.SqlServer);
			// This version matches the six-argument one except that the CC reason is sent as the
			// extra @strOptionColumn parameter.
			SqlParameter[] parms={
									 new SqlParameter("@strForm_Kind",p_strFormKind),
									 new SqlParameter("@intForm_No",p_intFormNo),
									 new SqlParameter("@strForm_Approve_ID",p_strFormApproveID),
									 new SqlParameter("@strMailType",strMailType),
									 new SqlParameter("@strSend_ID",p_strSendID),
									 new SqlParameter("@strReceiverID",p_strReceiverID),
									 new SqlParameter("@strOptionColumn", p_strCCReason)
								 };
			return conn.ExecuteStoreProcedureNonQuery (SP_INFOMODEL_SENDMAIL ,parms );
		}
		/// <summary>
		/// Each listed MailType maps to a fixed upper-case code, e.g. MailType.Hurry gives "HURRY"
		/// and MailType.ApplyAlterForm gives "APPLYALTER"; any other value leaves the empty string
		/// that AddTaskToDB treats as a failure.
		/// </summary>
		private string GetMailType(MailType p_strMailType)
		{
			string strMailType = "";
			if( MailType.AgentCancel == p_strMailType )
			{
				strMailType = "AGENTCANCEL";
			}
			if ( MailType.AgentSet ==  p_strMailType)
			{
				strMailType = "AGENTSET";
			}
			if ( MailType.ApplyAlterForm ==  p_strMailType)
			{
				strMailType = "APPLYALTER";
			}
			if ( MailType.ApproveOverDue == p_strMailType )
			{
				strMailType = "APPROVEOVERDUE";
			}
			if ( MailType.Forward == p_strMailType )
			{
				strMailType = "FORWARD";
			}
			if ( MailType.Hurry == p_strMailType )
			{
				strMailType = "HURRY";
			}
			if ( MailType.ProcessOverDue== p_strMailType )
			{
				strMailType = "PROCESSOVERDUE";
			}
			if ( MailType.Reserved== p_strMailType )
			{
				strMailType = "RESERVED";
			}
			if( MailType.Withdraw == p_strMailType )
			{
				strMailType = "WITHDRAW";
			}
			return strMailType;
		}

		//取得 MAIL 内容连接
		/// <summary>
		/// GetMailLink:取得Mail内容连接
		/// </summary>
		/// <param name="p_strFormKind">表单类型</param>
		/// <param name="p_strMailType">邮件类型</param>
		/// <returns>Mail内容连接</returns>
		public string GetMailLink(string p_strFormKind,string p_strMailType)
		{
			Connection conKernal = new Connection(DatabaseType.SqlServer);

			SqlParameter parm = new SqlParameter();
			parm.ParameterName="@strFormKind";
			// A null form kind or mail type is sent as an empty string rather than as a database
			// NULL.
			parm.Value=p_strFormKind!=null?p_strFormKind:"";
			parm.Direction=ParameterDirection.Input;
			parm.SqlDbType=SqlDbType.NVarChar;

			SqlParameter parm2 = new SqlParameter();
			parm2.ParameterName="@strMailType";
			parm2.Value=p_strMailType!=null?p_strMailType:"";
			parm2.Direction=ParameterDirection.Input;
			parm2.SqlDbType=SqlDbType.NVarChar;

			SqlParameter parm3 = new SqlParameter();
			parm3.ParameterName="@strLinkPath";
			parm3.Direction=ParameterDirection.Output;
			parm3.SqlDbType=SqlDbType.NVarChar;
			// The output path is given a fixed size of 200 characters, as a variable-length output
			// parameter needs a size.
			parm3.Size=200;
			// When the call reports failure the method returns "", otherwise the output
			// parameter's value cast to string.
			if(conKernal.ExecuteStoreProcedureNonQuery(SP_INFORMODEL_GETMAILLINK,new SqlParameter[]{parm,parm2,parm3}))
			{
				return (string)parm3.Value;
			}
			else
			{
				return "";
			}
		}



	}
}
