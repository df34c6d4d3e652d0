using System;
using System.Web.Services;
using Zallaro.Flower.FormEngine;
using Zallaro.Flower.FormEngine.DataAccess;
using Zallaro.Flower.FormEngine.CommonBase;
using System.Data;
using Zallaro.Flower.Common.Config;
using System.Collections;
using Zallaro.Flower.Common.Log;
using Zallaro.Flower.Common.Language;
using Zallaro.Flower.Common.Database;
using System.Data.SqlClient;
using Zallaro.Flower.ApproveModel;
using Zallaro.Flower.Facade.GlobalFunction;
using System.Web;
using ZallaRo.FlowER.Logging.LogEntries;
using ZallaRo.FlowER.Logging;
namespace Zallaro.Flower.Facade
{
    /// <summary>
    /// EngineFacade performs the function of flow control which is application from other projects.
    /// </summary>
    public class EngineFacade
    {
        /// <summary>
        /// Stored procedure names passed to Connection; the delete constant is used by DeleteForm,
        /// and the recall procedure is reached through SP_FORMENGINE_WITHDRAWFORM in RecallForm, so
        /// the constant names do not always match the procedure they hold.
        /// </summary>
        private const string sP_FORMENGINE_DELETEFORM = "sp_FormEngine_DeleteForm";
        private const string SP_FORMENGINE_WITHDRAWFORM = "sp_FormEngine_RecallForm";

        /// <summary>
        /// Each string is sent as the procedure name on the database server, so its exact text,
        /// including the sp_ or usp_ prefix, must match the server-side procedure.
        /// </summary>
        private const string SP_FORMENGINE_DELETEADDAPPROVER = "sp_FormEngine_DeleteAddApprover";
        private const string SP_FORMENGINE_RESTOREADDAPPROVER = "usp_FormEngine_RestoreAddApprover";
        /// <summary>
        /// Used by the second stage of ReturnFormByPhase, which runs only when the reanalyze stage
        /// does not take over.
        /// </summary>
        private const string SP_FORMENGINE_RETURNFORMBYPHASE = "sp_FormEngine_ReturnFormByPhase";
        private const string SP_FORMENGINE_WITHDRAWFORMBYFORMAPPROVE = "sp_FormEngine_WithdrawFormByFormApprove";
        private const string SP_FORMENGINE_GETRETURNTOPHASE = "sp_FormEngine_GetReturnToPhase";
        /// <summary>
        /// Read by GlobalGetSystemInformation, which ReboundGlobalWork uses to find the web service
        /// address of the source site.
        /// </summary>
        private const string SP_GLOBALGETSYSTEMINFORMATION = "sp_Global_GetSystemInfo";
        /// <summary>
        /// Run by CheckGlobalWork; its return value 0 marks the approve record as global work.
        /// </summary>
        private const string SP_GLOBALCHECKGLOBALWORK = "usp_Global_CheckGlobalWork";
        /// <summary>
        /// Run by the static CheckFormApprove, which treats a return value of 1 as a match.
        /// </summary>
        private const string SP_CHECKFORMAPPROVE = "usp_FormEngine_CheckFormApprove";
        private const string SP_CHECKFORMAPDIRECTLY = "usp_Facade_CheckIsFormAPDirectly";
        private const string SP_FORMENGINEINSTALLFORMAPPROVE = "sp_FormEngine_InstallFormApprove";
        /// <summary>
        /// Called by GetFormSnapshot, which ApproveForm runs whenever an approval is refused or
        /// throws.
        /// </summary>
        private const string USP_FACADE_GETSNAPSHOT = "usp_Facade_GetSnapshot";
        private const string SP_FACADE_GETPHASECANBERETURN = "sp_Facade_GetPhaseCanBeReturn";
        private const string SP_FACADE_GETHURRYLIMIT = "usp_Facade_GetHurryLimit";
        /// <summary>
        /// Called by GetFormBuffer with the form, a creator and a tag.
        /// </summary>
        private const string USP_FORMMANAGEMENTTOOL_GETBUFFER = "usp_FormManagementTool_GetBuffer";

        /// <summary>
        /// The construct function of EngineFacade class.
        /// </summary>
        public EngineFacade()
        {
        }

        /// <summary>
        /// Apply a new form, in which process should be made by the applier.
        /// </summary>
        /// <param name="p_strFormKind">Form type.</param>
        /// <param name="p_strApplyer">Applier of form, who is named as applier in the form header.</param>
        /// <param name="p_strFiller">Filler of form, who fill the form on behalf of the applier when the applier is off work. The filler (the applier when none is given) creates the form, and must have the permission to apply the form of the type.</param>
        /// <param name="p_formPriority">Priority of the form.</param>
        /// <returns>The form No. when form is successfully created, otherwise a negative value.</returns>
        public int ApplyForms(string p_strFormKind, string p_strApplyer, string p_strFiller, FormPriority p_formPriority)
        {
            // The kind is checked before the applier, and both before any database work, so bad
            // input costs no round trip.
            if (p_strFormKind == "" || p_strFormKind == null)
            {
                return -1;
            }
            if (p_strApplyer == null || p_strApplyer == "")
            {
                return -1;
            }
            if (p_strFiller == null || p_strFiller == "")
            {
                // An empty filler falls back to the applier, so CreateNewForm below always
                // receives a non-empty filler.
                p_strFiller = p_strApplyer;
            }
            // The form is created by its filler, and the header saved by SendForm names the
            // applier. This may return -1 (bad input or error) or -2 (no apply permission),
            // which is returned at once.
            int intNewFormNo = this.CreateNewForm(p_strFormKind, p_strFiller);
            if (intNewFormNo < 0)
            {
                return intNewFormNo;
            }

            // Send and activate share one try block. Activation runs only after a successful
            // send, and a send or activation that fails makes the result -1.
            try
            {
                // This is the four-argument bool SendForm, which passes p_blThrow as false: its
                // own failures come back as false, not as exceptions, and an "AP" message from the
                // engine counts as a successful send.
                if (!this.SendForm(p_strFormKind, intNewFormNo, p_strApplyer, p_formPriority)
                    || !this.ActiveForm(p_strFormKind, intNewFormNo))
                {
                    // The number returned by CreateNewForm is replaced by -1, so the caller never
                    // learns the number of a form that was created but not sent or activated.
                    intNewFormNo = -1;
                }
            }
            catch (Exception exc)
            {
                // Failures are logged and the caller gets -1.
                intNewFormNo = -1;
                // The log text is the shared header from Log.GetHeaderString followed by the full
                // exception text inside ErrorInfor markers; every Web_Error entry in this class
                // that uses the header is built the same way.
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + exc.ToString() + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);

            }
            // A positive value means the form was created, sent and activated.
            return intNewFormNo;
        }

        /// <summary>
        /// Deal with the operation of approving form.
        /// </summary>
        /// <param name="p_strFormKind">Form type.</param>
        /// <param name="p_intFormNo">Form No.</param>
        /// <param name="p_strApproveId">ApproveId of approving.</param>
        /// <param name="p_strApproveValue">Approve value.</param>
        /// <param name="p_strApproveContent">Approve opinion.</param>
        /// <param name="p_strApprover">The actor of approving.</param>
        /// <returns>True or false of approving</returns>
        public bool ApproveForm(string p_strFormKind, int p_intFormNo, 
            string p_strApproveId,string p_strApproveValue, string p_strApproveContent, string p_strApprover)
        {
            // Built before validation so that every log entry below, including the ones for
            // missing inputs, carries all six values the caller passed.
            string strErrorPara = this.ApproveFormParameters(p_strFormKind, p_intFormNo, p_strApproveId, p_strApproveValue, p_strApproveContent, p_strApprover);

            // Inputs are checked one at a time in a fixed order, and the first bad one is logged
            // by name and ends the call, so a call missing two inputs reports only the first; the
            // approve content is never checked and may be empty.
            if (p_strFormKind == null || p_strFormKind == "")
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + string.Format("Parameter {0} missed at EngineFacade.ApproveForm(...) function. Current parameters: {1}","p_strFormKind", strErrorPara) 
                    + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            // The form No. must be positive: 0 and any negative number are both refused here,
            // which is stricter than the zero-only check in OriginalSendForm and ActiveForm.
            if (p_intFormNo <= 0)
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + string.Format("Parameter {0} is no more than zero at EngineFacade.ApproveForm(...) function. Current parameters: {1}", "p_intFormNo", strErrorPara) 
                    + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            if (p_strApproveId == null || p_strApproveId == "")
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + string.Format("Parameter {0} missed at EngineFacade.ApproveForm(...) function. Current parameters: {1}", "p_strApproveId", strErrorPara)
                    + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            if (p_strApproveValue == null || p_strApproveValue == "")
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + string.Format("Parameter {0} missed at EngineFacade.ApproveForm(...) function. Current parameters: {1}", "p_strApproveValue", strErrorPara)
                    + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            if (p_strApprover == null || p_strApprover == "")
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + string.Format("Parameter {0} missed at EngineFacade.ApproveForm(...) function. Current parameters: {1}", "p_strApprover", strErrorPara)
                    + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }

            // The engine is bound to this form, and the same kind and number are passed again to
            // its ApproveForm.
            KernelEngine kernelEngine = new KernelEngine(p_strFormKind,p_intFormNo);
            try
            {
                // Note the engine's argument order: approver comes before the approve value and
                // content, unlike this method's signature.
                if (kernelEngine.ApproveForm(p_strFormKind, p_intFormNo, p_strApproveId, p_strApprover, p_strApproveValue, p_strApproveContent))
                {
                    // Its result is not checked; ActiveFormApprove logs and returns false on its
                    // own errors, so the approval still reports true when activating the next
                    // approvers fails.
                    this.ActiveFormApprove(p_strFormKind, p_intFormNo);
                    // The application's "Action" handler receives the values in this method's own
                    // order: kind, number, approve id, value, content, approver.
                    object[] parameters = new object[] { p_strFormKind, p_intFormNo ,p_strApproveId,p_strApproveValue,p_strApproveContent,p_strApprover};
                    // An exception thrown by the application's handler lands in the catch below,
                    // so the method returns false even though the engine already recorded the
                    // approval.
                    SystemFacade.InvokeApplication(p_strFormKind, p_intFormNo, parameters, "Action");
                    return true;
                }
                else
                {
                    // The tag "false" marks the snapshot as a refused approval, so it can be told
                    // apart from the "exception" snapshot taken in the catch block.
                    this.GetFormSnapshot(p_strFormKind, p_intFormNo, "false");

                    string strErrorInfor = Log.GetHeaderString();
                    strErrorInfor += "\n<ErrorInfor>" + string.Format("Approve form failed. Current parameters: {0}", strErrorPara) 
                        + "\n</ErrorInfor>";
                    WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                    weLogEntry.Category = "Web_Error";
                    weLogEntry.Module = "Approve";
                    weLogEntry.Level = "Error";
                    weLogEntry.Message = strErrorInfor;
                    ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                    return false;
                }
            }
            catch( Exception exception )
            {
                // The snapshot call is not guarded, so a database error here leaves the catch
                // block and reaches the caller instead of the false below.
                this.GetFormSnapshot(p_strFormKind, p_intFormNo, "exception");

                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + string.Format("Approve form error occured. Current parameters: {0}, Exception: {1}",strErrorPara,exception.ToString()) 
                    + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
        }

        
        /// <summary>
        /// To generate a string of the parameter which are used at ApproveForm function.
        /// </summary>
        /// <param name="p_strFormKind">Form type.</param>
        /// <param name="p_intFormNo">Form No.</param>
        /// <param name="p_strApproveId">ApproveId of approving.</param>
        /// <param name="p_strApproveValue">Approve value.</param>
        /// <param name="p_strApproveContent">Approve opinion.</param>
        /// <param name="p_strApprover">The actor of approving.</param>
        /// <returns>String of all the parameter.</returns>
        private string ApproveFormParameters(string p_strFormKind, int p_intFormNo,
            string p_strApproveId, string p_strApproveValue, string p_strApproveContent, string p_strApprover)
        {
            // For ("F1", 12, "A7", "Y", "", "E01") this yields "p_strFormKind: F1, p_intFormNo:
            // 12, p_strApproveId: A7, p_strApproveValue: Y, p_strApproveContent: , p_strApprover:
            // E01"; string.Format writes null arguments as empty text.
            return string.Format(
                "p_strFormKind: {0}, p_intFormNo: {1}, p_strApproveId: {2}, p_strApproveValue: {3}, p_strApproveContent: {4}, p_strApprover: {5}",
                p_strFormKind, p_intFormNo, p_strApproveId, p_strApproveValue, p_strApproveContent, p_strApprover);
        }
        /// <summary>
        /// Runs the snapshot procedure for one form with a free-text tag and returns nothing;
        /// exceptions from Connection are not caught here, so they reach the caller.
        /// </summary>
        public void GetFormSnapshot(string p_strFormKind, int p_intFormNo, string infoTag)
        {
            Connection conn = new Connection();
            // Parameter names must match the names the procedure declares, since they are bound by
            // name.
            SqlParameter[] parameter = new SqlParameter[3];
            parameter[0] = new SqlParameter();
            parameter[0].ParameterName = "@form_kind";
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].SqlDbType = SqlDbType.NVarChar;
            parameter[0].Value = p_strFormKind;
            parameter[1] = new SqlParameter();
            parameter[1].ParameterName = "@form_no";
            parameter[1].Direction = ParameterDirection.Input;
            parameter[1].SqlDbType = SqlDbType.Int;
            parameter[1].Value = p_intFormNo;
            parameter[2] = new SqlParameter();
            parameter[2].ParameterName = "@infoTag";
            parameter[2].Direction = ParameterDirection.Input;
            parameter[2].SqlDbType = SqlDbType.NVarChar;
            // ApproveForm passes "false" or "exception" as the tag.
            parameter[2].Value = infoTag;
            conn.ExecuteStoreProcedureNonQuery(USP_FACADE_GETSNAPSHOT, parameter);
        }

        /// <summary>
        /// Runs the buffer procedure for one form, passing who created the entry and a tag; like
        /// GetFormSnapshot it returns nothing and lets any exception through to the caller.
        /// </summary>
        public void GetFormBuffer(string p_strFormKind, int p_intFormNo, string createBy, string infoTag)
        {
            Connection conn = new Connection();
            SqlParameter[] parameter = new SqlParameter[4];
            parameter[0] = new SqlParameter();
            parameter[0].ParameterName = "@form_kind";
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].SqlDbType = SqlDbType.NVarChar;
            parameter[0].Value = p_strFormKind;
            parameter[1] = new SqlParameter();
            parameter[1].ParameterName = "@form_no";
            parameter[1].Direction = ParameterDirection.Input;
            parameter[1].SqlDbType = SqlDbType.Int;
            parameter[1].Value = p_intFormNo;
            parameter[2] = new SqlParameter();
            parameter[2].ParameterName = "@createBy";
            parameter[2].Direction = ParameterDirection.Input;
            parameter[2].SqlDbType = SqlDbType.NVarChar;
            parameter[2].Value = createBy;
            parameter[3] = new SqlParameter();
            parameter[3].ParameterName = "@infoTag";
            parameter[3].Direction = ParameterDirection.Input;
            parameter[3].SqlDbType = SqlDbType.NVarChar;
            parameter[3].Value = infoTag;
            conn.ExecuteStoreProcedureNonQuery(USP_FORMMANAGEMENTTOOL_GETBUFFER, parameter);
        }
        /// <summary>
        /// Close the form and change form status into FINISH.
        /// </summary>
        /// <param name="p_strFormKind"></param>
        /// <param name="p_intFormNo"></param>
        public bool CloseForm(string p_strFormKind, int p_intFormNo)
        {
            // An empty kind or a non-positive number returns false before any connection is
            // opened.
            if (p_strFormKind == null || p_strFormKind == "")
            {
                return false;
            }
            if (p_intFormNo <= 0)
            {
                return false;
            }

            // The procedure name is written inline here instead of coming from the constants
            // above.
            try
            {
                Connection sqlConn = new Connection();
                SqlParameter[] spParam = new SqlParameter[2];

                spParam[0] = new SqlParameter();
                spParam[0].ParameterName = "@p_strForm_Kind";
                spParam[0].Direction = ParameterDirection.Input;
                spParam[0].SqlDbType = SqlDbType.NVarChar;
                spParam[0].Value = p_strFormKind;

                spParam[1] = new SqlParameter();
                spParam[1].ParameterName = "@p_intForm_No";
                spParam[1].Direction = ParameterDirection.Input;
                spParam[1].SqlDbType = SqlDbType.Int;
                spParam[1].Value = p_intFormNo;

                // The bool that ExecuteStoreProcedureNonQuery returns is not read, so the result
                // below depends only on whether the call threw.
                sqlConn.ExecuteStoreProcedureNonQuery("sp_FormEngine_CloseForm", spParam);
                // True means the call completed without an exception, not that the procedure
                // reported a change.
                return true;
            }
            catch
            {
                // Any exception becomes false without a log entry or mail, unlike most other
                // methods in this class.
                return false;
            }
        }

        /// <summary>
        /// Hands the form to KernelEngine.SendForm and maps engine outcomes that arrive as
        /// exception messages; the priority argument is not read, since the header priority is
        /// already written by SaveFormHeader before this runs.
        /// </summary>
        public bool OriginalSendForm(string p_strFormKind, int p_intFormNo, string p_strApplyer
            , FormPriority p_enumPriority)
        {
            // An empty kind or a form No. of exactly 0 returns false without contacting the
            // engine.
            if (p_strFormKind == null || p_strFormKind == "")
            {
                return false;
            }
            if (p_intFormNo == 0)
            {
                return false;
            }

            try
            {
                // The engine instance is bound to this one form and dropped when the method ends.
                KernelEngine kenEngine = new KernelEngine(p_strFormKind, p_intFormNo);
                // On success the application gets "BeforeActiveAction" with only kind and number,
                // before ApplyForms goes on to ActiveForm.
                if (kenEngine.SendForm(p_strFormKind, p_intFormNo))
                {
                    object[] parameters = new object[] { p_strFormKind, p_intFormNo };
                    SystemFacade.InvokeApplication(p_strFormKind, p_intFormNo, parameters, "BeforeActiveAction");
                    return true;
                }
                // A plain false from the engine is returned without a log entry.
                return false;
            }
            catch (Exception exc)
            {
                // The engine reports special outcomes through the exception message, compared
                // after ToUpper, so "ap" and "Ap" match as well; on "AP" the application is told
                // through "Action" and the exception is rethrown so the SendForm overloads can map
                // it.
                if (exc.Message.ToUpper() == "AP")
                {
                    // Same slot order as the "Action" call in ApproveForm: kind, number, approve
                    // id, approve value, content, approver; "SYS.EMP.0" fills both the approve id
                    // and approver slots, the value is "Y" and the content is empty.
                    object[] parameters = new object[] { p_strFormKind, p_intFormNo, "SYS.EMP.0", "Y", "", "SYS.EMP.0" };
                    SystemFacade.InvokeApplication(p_strFormKind, p_intFormNo, parameters, "Action");
                    // Rethrowing here skips the mail and log below, so the "AP" outcome is not
                    // recorded as an error.
                    throw;
                }
                else if (exc.Message.ToUpper() == "APPROVER ERROR")
                {
                    //Save Form Status
                    this.SaveForm(p_strFormKind, p_intFormNo);
                }

                // Every message other than "AP" ends here, including "APPROVER ERROR" after
                // SaveForm has set the form status; each is mailed, logged and rethrown.
                string strLogContent = "<FormKind>" + p_strFormKind + "\n<FormNo>"
                    + p_intFormNo.ToString() + "\n<Actor>" + p_strApplyer + "\n<CallPhaseID>APPLY";

                // The full exc.ToString() text is used both for the mail and for the log message.
                string strMailInfor = exc.ToString();
                this.SendErrorMail(strMailInfor);
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strLogContent + "\n" + strMailInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                // Rethrown so that the SendForm overloads, which compare the message, can turn it
                // into their own return values.
                throw;
            }
        }
        /// <summary>
        /// Writes the form header (kind, number, applier, mapped priority) through
        /// FormHeader.ApplyForm; it returns true on success and otherwise mails, logs and rethrows,
        /// so it never returns false.
        /// </summary>
        public bool SaveFormHeader(string p_strFormKind, int p_intFormNo, string p_strApplyer, FormPriority p_enumPriority)
        {
            try
            {
                FormHeader frmHeader = new FormHeader();
                frmHeader.FormKind = p_strFormKind;
                frmHeader.FormNo = p_intFormNo;
                frmHeader.Applyer = p_strApplyer;
                // GetPriority turns the enum into a FormHeaderPriority string and falls back to
                // COMMON for unknown values.
                frmHeader.Priority = this.GetPriority(p_enumPriority);
                frmHeader.ApplyForm();
                return true;
            }
            catch (Exception exc)
            {
                string strLogContent = "<FormKind>" + p_strFormKind + "\n<FormNo>"
                 + p_intFormNo.ToString() + "\n<Actor>" + p_strApplyer + "\n<CallPhaseID>APPLY";

                // This overload mails and logs the message plus stack trace, not exc.ToString(),
                // so the text differs from OriginalSendForm's log.
                string strMailInfor = exc.Message + "\n" + exc.StackTrace;
                this.SendErrorMail(strMailInfor);
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strLogContent + "\n" + strMailInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                throw;
            }
        }
        /// <summary>
        /// Same as the enum overload, but the priority string is stored as given with no mapping or
        /// fallback; the int-returning SendForm uses this overload.
        /// </summary>
        public bool SaveFormHeader(string p_strFormKind, int p_intFormNo, string p_strApplyer, string p_strPriority)
        {
            try
            {
                FormHeader frmHeader = new FormHeader();
                frmHeader.FormKind = p_strFormKind;
                frmHeader.FormNo = p_intFormNo;
                frmHeader.Applyer = p_strApplyer;
                // Whatever string the caller passes is written, including null or empty.
                frmHeader.Priority = p_strPriority;
                frmHeader.ApplyForm();
                return true;
            }
            catch (Exception exc)
            {
                string strLogContent = "<FormKind>" + p_strFormKind + "\n<FormNo>"
                 + p_intFormNo.ToString() + "\n<Actor>" + p_strApplyer + "\n<CallPhaseID>APPLY";

                string strMailInfor = exc.Message + "\n" + exc.StackTrace;
                this.SendErrorMail(strMailInfor);
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strLogContent + "\n" + strMailInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                throw;
            }
        }

        /// <summary>
        /// Returns a status code in place of a bool: 0 sent, 1 engine refusal or any other failure,
        /// 2 for an "AP" message, 3 for an "APPROVER ERROR" message; p_intType is not read.
        /// </summary>
        public int SendForm(string p_strFormKind, int p_intFormNo, string p_strApplyer
            , string p_strPriority, int p_intType)
        {
            try
            {
                // The header is written first; an exception here skips the send and is mapped by
                // the catch below like an engine exception.
                this.SaveFormHeader(p_strFormKind, p_intFormNo, p_strApplyer, p_strPriority);
                // FormPriority.Common is passed, but OriginalSendForm does not read its priority,
                // so the header keeps p_strPriority.
                if (this.OriginalSendForm(p_strFormKind, p_intFormNo, p_strApplyer, FormPriority.Common))
                {
                    return 0;
                }
                // The engine returned false without throwing.
                return 1;
            }
            catch (Exception exc)
            {
                // Example: the engine throws "Approver Error"; OriginalSendForm sets the form
                // status through SaveForm, mails, logs and rethrows, and here ToUpper gives
                // "APPROVER ERROR", so 3 is returned.
                if (exc.Message.ToUpper() == "AP")
                {
                    return 2;
                }
                else if (exc.Message.ToUpper() == "APPROVER ERROR")
                {
                    return 3;
                }
                else
                {
                    return 1;
                }
            }
        }
        /// <summary>
        /// Forwards with p_blThrow false, so every failure comes back as false; ApplyForms uses
        /// this overload.
        /// </summary>
        public bool SendForm(string p_strFormKind, int p_intFormNo, string p_strApplyer
           , FormPriority p_enumPriority)
        {
            return SendForm(p_strFormKind, p_intFormNo, p_strApplyer, p_enumPriority, false);
        }
        public bool SendForm(string p_strFormKind, int p_intFormNo, string p_strApplyer
            , FormPriority p_enumPriority, bool p_blThrow)
        {
            try
            {
                // The header is written before sending; if SaveFormHeader throws, OriginalSendForm
                // never runs and the catch below decides the result.
                this.SaveFormHeader(p_strFormKind, p_intFormNo, p_strApplyer, p_enumPriority);
                // Returns the engine's own bool when no exception occurs.
                return this.OriginalSendForm(p_strFormKind, p_intFormNo, p_strApplyer, p_enumPriority);
            }
            catch (Exception exc)
            {
                // "AP" counts as success here, and OriginalSendForm has already sent the "Action"
                // notification before rethrowing.
                if (exc.Message.ToUpper() == "AP")
                {
                    return true;
                }
                else if (exc.Message.ToUpper() == "NOAPPROVER")
                {
                    // "NOAPPROVER" is a different message from "APPROVER ERROR", which this
                    // overload does not single out; with p_blThrow the caller gets a new exception
                    // naming the form kind.
                    if (p_blThrow)
                    {
                        throw new Exception("Form " + p_strFormKind + " need approver which is not found!");
                    }
                    return false;
                }
                else
                {
                    // Any other message, "APPROVER ERROR" included, is rethrown only when
                    // p_blThrow is set and otherwise becomes false.
                    if (p_blThrow)
                    {
                        throw exc;
                    }
                    return false;
                }
            }
        }
        /// <summary>
        /// Starts the form in the engine and then tells the application through "AppliedAction";
        /// ApplyForms calls it only after a successful send.
        /// </summary>
        public bool ActiveForm(string p_strFormKind, int p_intFormNo)
        {
            // Only an empty kind or a form No. of exactly 0 is refused here; other checks are left
            // to the engine.
            if (p_strFormKind == null || p_strFormKind == "")
            {
                return false;
            }
            if (p_intFormNo == 0)
            {
                return false;
            }
            try
            {
                KernelEngine keKernelEngine = new KernelEngine(p_strFormKind, p_intFormNo);
                if (keKernelEngine.ActiveForm(p_strFormKind, p_intFormNo))
                {
                    // The third slot is sent as an empty string to the "AppliedAction" handler.
                    object[] parameters = new object[] { p_strFormKind, p_intFormNo, string.Empty };
                    SystemFacade.InvokeApplication(p_strFormKind, p_intFormNo, parameters, "AppliedAction");
                    return true;
                }
                // An engine refusal returns false without a log entry, while exceptions below are
                // mailed and logged.
                return false;
            }
            catch (Exception exc)
            {
                // Errors are both mailed through InfoFacade and logged, then reported as false.
                string strMailInfor = exc.Message + "\n" + exc.StackTrace;
                this.SendErrorMail(strMailInfor);
                
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + strMailInfor + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
        }


        /// <summary>
        /// Asks the engine to activate the next approve records and then, for records from another
        /// site, notifies that site; the engine's result is returned only after ReboundGlobalWork
        /// has run without throwing.
        /// </summary>
        public bool ActiveFormApprove(string p_strFormKind, int p_intFormNo)
        {
            if (p_strFormKind == null || p_strFormKind == "")
            {
                return false;
            }
            if (p_intFormNo == 0)
            {
                return false;
            }
            try
            {
                // The engine call runs first, so its changes are made even if the request handling
                // below fails.
                KernelEngine keKernelEngine = new KernelEngine(p_strFormKind, p_intFormNo);
                bool blnRes = keKernelEngine.ActiveFormApprove(p_strFormKind, p_intFormNo);
                // The approve id comes from the current request's Form_Approver_ID query value,
                // not from the arguments; outside a web request HttpContext.Current is null, so
                // this line throws and the method returns false after the engine has already run.
                string strFormApproveID = HttpContext.Current.Request.QueryString["Form_Approver_ID"];
                // A missing query value gives null, which CheckGlobalWork treats as not global, so
                // no remote call is made; a failed remote update throws and is caught below.
                this.ReboundGlobalWork(strFormApproveID);
                return blnRes;
            }
            catch (Exception exc)
            {
                string strMailInfor = exc.Message + "\n" + exc.StackTrace;
                this.SendErrorMail(strMailInfor);
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + strMailInfor + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
        }

        /// <summary>
        /// To create new form.
        /// </summary>
        /// <param name="p_strFormKind">Form type.</param>
        /// <param name="p_strFiller">Filler who is filling the form.</param>
        /// <returns>Form No.</returns>
        public int CreateNewForm(string p_strFormKind, string p_strFiller)
        {
            // Starts at -1 so that any early return or failure yields a negative number.
            int intNewFormNo = -1;
            if (p_strFormKind == null || p_strFormKind == "")
            {
                return -1;
            }
            if(p_strFiller == null || p_strFiller == "")
            {
                return -1;
            }
            try
            {
                SecurityFacade sFacade = new SecurityFacade();
                // The filler, not the applier, must hold apply permission for this kind; a refusal
                // returns -2, which ApplyForms passes through.
                if (!sFacade.ApplyFormCheck(p_strFiller, p_strFormKind))
                {
                    return -2;
                }
                FormHeader frmHeader = new FormHeader();
                frmHeader.FormKind = p_strFormKind;
                frmHeader.Filler = p_strFiller;
                // Every new form starts at COMMON priority; the requested priority is written
                // later by SaveFormHeader during SendForm.
                frmHeader.Priority = FormHeaderPriority.COMMON;
                // The number returned by FormHeader.CreateForm is passed back unchanged.
                intNewFormNo = frmHeader.CreateForm();
            }
            catch (Exception exc)
            {
                string strMailInfor = exc.Message + "\n" + exc.StackTrace;
                this.SendErrorMail(strMailInfor);

                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + strMailInfor + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                // Any exception, including one from the permission check, gives -1 after mail and
                // log.
                return -1;
            }
            return intNewFormNo;
        }

        /// <summary>
        /// Maps FormPriority to the header's priority string, for example High gives
        /// FormHeaderPriority.HIGH; the checks are separate ifs, but at most one can match a value.
        /// </summary>
        private string GetPriority(FormPriority p_enumPriority)
        {
            string strPriority = "";
            if (p_enumPriority == FormPriority.Low)
            {
                strPriority = FormHeaderPriority.LOW;
            }
            if (FormPriority.Common == p_enumPriority)
            {
                strPriority = FormHeaderPriority.COMMON;
            }
            if (FormPriority.High == p_enumPriority)
            {
                strPriority = FormHeaderPriority.HIGH;
            }
            // An enum value that matches none of the three, such as an undefined cast number,
            // falls back to COMMON.
            if (strPriority == "")
            {
                strPriority = FormHeaderPriority.COMMON;
            }
            return strPriority;
        }

        /// <summary>
        /// "Add Approver" function
        /// </summary>
        public bool ApproverAdd(string p_strFormApproveId, string p_strOperator
            , string p_strApprover, int p_intSerial, string p_strRoleName,
            AddApproveType p_addApproveType, ChangeApproveSerial p_chageApproveSerial, string m_strAddReason)
        {
            // This engine is not bound to a form; the approve id alone identifies the record the
            // approver is added to.
            KernelEngine kernelEngine = new KernelEngine();
            // A blank or whitespace role name is replaced by the operator's display name in
            // brackets, for display name D the result is "[D Added]".
            if (p_strRoleName == null || p_strRoleName.Trim() == "")
            {
                // GetApproveRoleName runs outside the try block, so an error looking up the
                // operator reaches the caller instead of returning false.
                p_strRoleName = "[" + this.GetApproveRoleName(p_strOperator) + " Added]";
            }

            try
            {
                // The enum options are turned into the engine's forms: "D" or "A" for the add type
                // and a bool for whether serials change.
                kernelEngine.ApproverAdd(p_strFormApproveId, p_strOperator, p_strApprover,
                    p_intSerial, p_strRoleName, this.GetApproveType(p_addApproveType), this.IsChangeApproveSerial(p_chageApproveSerial), m_strAddReason);
            }
            catch (Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same steps as ApproverAdd, including the "A"/"D" mapping of the caller's add type; only
        /// the log module differs ("Process").
        /// </summary>
        public bool DealerAdd(string p_strFormApproveId, string p_strOperator
            , string p_strApprover, int p_intSerial, string p_strRoleName,
            AddApproveType p_addApproveType, ChangeApproveSerial p_chageApproveSerial, string m_strAddReason)
        {
            KernelEngine kernelEngine = new KernelEngine();
            if (p_strRoleName == null || p_strRoleName.Trim() == "")
            {
                p_strRoleName = "[" + this.GetApproveRoleName(p_strOperator) + " Added]";
            }

            try
            {
                kernelEngine.ApproverAdd(p_strFormApproveId, p_strOperator, p_strApprover,
                    p_intSerial, p_strRoleName, this.GetApproveType(p_addApproveType), this.IsChangeApproveSerial(p_chageApproveSerial), m_strAddReason);
            }
            catch (Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Process";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            return true;
        }

        public bool ApplyerAdd(string p_strFormKind, int p_intFormNo, string p_strOperator
            , string p_strApprover, int p_intSerial, string p_strRoleName,
            AddApproveType p_addApproveType, ChangeApproveSerial p_chageApproveSerial, string m_strAddReason)
        {
            // Unlike ApproverAdd, the engine is bound to the form, and the engine's ApplyerAdd
            // takes no form approve id.
            KernelEngine kernelEngine = new KernelEngine(p_strFormKind, p_intFormNo);
            if (p_strRoleName == null || p_strRoleName.Trim() == "")
            {
                p_strRoleName = "[" + this.GetApproveRoleName(p_strOperator) + " Added]";
            }
            try
            {
                // The base approve id is sent as an empty string; the overload below lets the
                // caller choose it.
                kernelEngine.ApplyerAdd(p_strOperator, p_strApprover, "",
                    p_intSerial, p_strRoleName, this.GetApproveType(p_addApproveType), this.IsChangeApproveSerial(p_chageApproveSerial), m_strAddReason);
            }
            catch (Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same as the overload above, but the caller supplies the base approve id passed to the
        /// engine.
        /// </summary>
        public bool ApplyerAdd(string p_strFormKind, int p_intFormNo, string p_strOperator, string p_strBaseApproveID
            , string p_strApprover, int p_intSerial, string p_strRoleName,
            AddApproveType p_addApproveType, ChangeApproveSerial p_chageApproveSerial, string m_strAddReason)
        {
            KernelEngine kernelEngine = new KernelEngine(p_strFormKind, p_intFormNo);
            if (p_strRoleName == null || p_strRoleName.Trim() == "")
            {
                p_strRoleName = "[" + this.GetApproveRoleName(p_strOperator) + " Added]";
            }
            try
            {
                kernelEngine.ApplyerAdd(p_strOperator, p_strApprover, p_strBaseApproveID,
                    p_intSerial, p_strRoleName, this.GetApproveType(p_addApproveType), this.IsChangeApproveSerial(p_chageApproveSerial), m_strAddReason);
            }
            catch (Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the display name of the operator, used as role name of an added approver.
        /// </summary>
        /// <param name="p_strOperator"></param>
        public string GetApproveRoleName(string p_strOperator)
        {
            // Loads the employee by id and returns the display name; ApproverAdd, DealerAdd,
            // ApplyerAdd, Transfer and AddApproverbyAdmin use it to build default role names.
            AMEmployee amEmployee = new AMEmployee(p_strOperator);
            return amEmployee.DisplayName;
        }

        private string GetApproveType(AddApproveType p_addApproveType)
        {
            // Only AddDealer maps to "D"; every other value maps to "A".
            if (p_addApproveType == AddApproveType.AddDealer)
            {
                return "D";
            }
            else
            {
                return "A";
            }
        }

        private bool IsChangeApproveSerial(ChangeApproveSerial p_chageApproveSerial)
        {
            // Only ChangeApproveSerial.Yes gives true; any other value gives false.
            if (p_chageApproveSerial == ChangeApproveSerial.Yes)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// "Transfer(admin)" function
        /// </summary>
        /// <param name="p_strFormApproveId"></param>
        /// <param name="p_strActor"></param>
        /// <param name="p_strApprover"></param>
        /// <param name="p_strReason"></param>
        public bool Transfer(string p_strFormApproveId, string p_strActor
            , string p_strApprover, string p_strReason)
        {
            // Forwards with an empty role name, so the overload below builds the default "[D
            // Transferred]" from the actor's display name D.
            return this.Transfer(p_strFormApproveId, p_strActor, p_strApprover, "", p_strReason);
        }

        public bool Transfer(string p_strFormApproveId, string p_strActor
            , string p_strApprover, string p_strRoleName, string p_strReason)
        {
            // Not bound to a form; the approve id picks the record being transferred.
            KernelEngine kernelEngine = new KernelEngine();
            if (p_strRoleName == null || p_strRoleName.Trim() == "")
            {
                // The actor's display name lookup is outside the try block, so a failure there
                // reaches the caller.
                p_strRoleName = "[" + this.GetApproveRoleName(p_strActor) + " Transferred]";
            }

            try
            {
                // The engine takes the role name before the new approver, unlike this method's
                // parameter order.
                kernelEngine.Transfer(p_strFormApproveId, p_strActor, p_strRoleName,
                    p_strApprover, p_strReason);
            }
            catch (Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Gets the form approve ids to which the form can be returned.
        /// </summary>
        /// <param name="formApproveID"></param>
        public System.Collections.ArrayList GetReturnPhaseList(string formApproveID)
        {
            // Runs the return-phase procedure and collects the FORM_APPROVE_ID column of each row
            // of the first result table, in row order.
            Connection sqlConn = new Connection();
            SqlParameter[] spParam = new SqlParameter[1];

            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@form_approve_id";
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            // The approve id is declared as at most 30 characters.
            spParam[0].Size = 30;
            spParam[0].Direction = ParameterDirection.Input;
            spParam[0].Value = formApproveID;

            DataSet ds = sqlConn.ExecuteStoreProcedure(SP_FACADE_GETPHASECANBERETURN, spParam);

            System.Collections.ArrayList forms = new System.Collections.ArrayList();
            // A null result, no tables or no rows all give an empty list, never null.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    forms.Add(TableFields.GetStringValue(dr["FORM_APPROVE_ID"],""));
                }
            }
            return forms;
        }
        
        /// <summary>
        /// Kept for callers that give no return target; it forwards with toFormApproveID as an
        /// empty string.
        /// </summary>
        [Obsolete("This method is obsolete, please use the new function with parameter: toFormApproveID.")]
        public bool ReturnFormByPhase(string p_strFormKind, int p_intFormNo
            , string p_strFormApproveId, string p_strActor, string p_strApproveContent)
        {
            return ReturnFormByPhase(p_strFormKind, p_intFormNo, p_strFormApproveId, p_strActor, p_strApproveContent, "");
        }

        /// <summary>
        /// Works in two stages: the reanalyze procedure runs first and returns a phase id and a
        /// reanalyze flag; when the flag is "Y" with a phase, the engine reassigns and activates
        /// approvers, otherwise the plain return procedure runs with the same inputs.
        /// </summary>
        public bool ReturnFormByPhase(string p_strFormKind, int p_intFormNo
            , string p_strFormApproveId, string p_strActor, string p_strApproveContent, string toFormApproveID)
        {
            // These locals receive the procedure's two output values after the first call.
            string strIsReanalyze = null;
            string strPhaseId = null;

            Connection sqlConn = new Connection();
            SqlParameter[] spParam = new SqlParameter[8];

            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@strFormKind";
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            spParam[0].Size = 30;
            spParam[0].Direction = ParameterDirection.Input;
            spParam[0].Value = p_strFormKind;

            spParam[1] = new SqlParameter();
            spParam[1].ParameterName = "@intFormNo";
            spParam[1].SqlDbType = SqlDbType.Int;
            spParam[1].Size = 4;
            spParam[1].Direction = ParameterDirection.Input;
            spParam[1].Value = p_intFormNo;

            spParam[2] = new SqlParameter();
            spParam[2].ParameterName = "@strApproveId";
            spParam[2].SqlDbType = SqlDbType.NVarChar;
            spParam[2].Size = 30;
            spParam[2].Direction = ParameterDirection.Input;
            spParam[2].Value = p_strFormApproveId;

            spParam[3] = new SqlParameter();
            spParam[3].ParameterName = "@strActor";
            spParam[3].SqlDbType = SqlDbType.NVarChar;
            spParam[3].Size = 30;
            spParam[3].Direction = ParameterDirection.Input;
            spParam[3].Value = p_strActor;

            spParam[4] = new SqlParameter();
            spParam[4].ParameterName = "@strApproveContent";
            spParam[4].SqlDbType = SqlDbType.NVarChar;
            spParam[4].Size = 512;
            spParam[4].Direction = ParameterDirection.Input;
            spParam[4].Value = p_strApproveContent;

            spParam[5] = new SqlParameter();
            spParam[5].ParameterName = "@strPhaseId";
            spParam[5].SqlDbType = SqlDbType.NVarChar;
            spParam[5].Size = 30;
            spParam[5].Direction = ParameterDirection.Output;
            // An output parameter sends no value to the procedure, so the assignment of null here
            // does not affect the call; the value is read back after execution.
            spParam[5].Value = strPhaseId;

            spParam[6] = new SqlParameter();
            spParam[6].ParameterName = "@strIsReanalyze";
            spParam[6].SqlDbType = SqlDbType.NVarChar;
            // Size 1 holds a one-character flag.
            spParam[6].Size = 1;
            spParam[6].Direction = ParameterDirection.Output;
            spParam[6].Value = strIsReanalyze;

            spParam[7] = new SqlParameter();
            spParam[7].ParameterName = "@strToFormApproveId";
            spParam[7].SqlDbType = SqlDbType.NVarChar;
            spParam[7].Size = 30;
            spParam[7].Direction = ParameterDirection.Input;
            spParam[7].Value = toFormApproveID;

            // This bool result is not read; the two output values below decide what happens next.
            sqlConn.ExecuteStoreProcedureNonQuery("sp_FormEngine_ReturnFormReanalyzed", spParam);

            // If either output comes back as DBNull the method returns false at once, without a
            // log entry and without trying the plain return procedure.
            if (spParam[6].Value == DBNull.Value || spParam[5].Value == DBNull.Value)
            {
                return false;
            }
            else 
            {
                // Both outputs are cast to string, which holds as long as the procedure sets them.
                strIsReanalyze = (string)spParam[6].Value;
                strPhaseId = (string)spParam[5].Value;
            }

            // Example: flag "Y" and phase "P2" take this branch; flag "N", or flag "Y" with an
            // empty phase, fall through to the second procedure.
            if (strIsReanalyze == "Y" && strPhaseId != "")
            {
                KernelEngine keKernelEngine = new KernelEngine(p_strFormKind, p_intFormNo);
                
                try
                {
                    // Approvers are reassigned for the phase, the application gets
                    // "BeforeActiveAction", and only then are approve records activated, the same
                    // notify-then-activate order as the apply flow.
                    keKernelEngine.AssignAgainByPhase(strPhaseId);
                    object[] parameters1 = new object[] { p_strFormKind, p_intFormNo };

                    SystemFacade.InvokeApplication(p_strFormKind, p_intFormNo, parameters1, "BeforeActiveAction");
                    // This is the engine's own ActiveFormApprove, not this class's, so no query
                    // string is read and no remote site is notified here.
                    keKernelEngine.ActiveFormApprove();
                }
                catch (Exception exc)
                {
                    WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                    weLogEntry.Category = "Web_Error";
                    weLogEntry.Module = "Approve";
                    weLogEntry.Level = "Error";
                    weLogEntry.Message = exc.ToString();
                    ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                    // On failure the method returns false and the application does not get
                    // "ReturnAction".
                    return false;
                }
                // The "ReturnAction" handler receives kind, number, approve id, actor, content and
                // the target approve id, the same order on both success paths.
                object[] parameters = new object[] { p_strFormKind, p_intFormNo, p_strFormApproveId
                            , p_strActor, p_strApproveContent, toFormApproveID };
                // This call is outside the try block, so an exception from the application's
                // handler reaches the caller.
                SystemFacade.InvokeApplication(p_strFormKind, p_intFormNo, parameters, "ReturnAction");
                return true;

            }

            // A fresh six-parameter array for the plain return procedure; it has no output
            // parameters.
            spParam = new SqlParameter[6];
            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@strFormKind";
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            spParam[0].Size = 30;
            spParam[0].Direction = ParameterDirection.Input;
            spParam[0].Value = p_strFormKind;

            spParam[1] = new SqlParameter();
            spParam[1].ParameterName = "@intFormNo";
            spParam[1].SqlDbType = SqlDbType.Int;
            spParam[1].Size = 4;
            spParam[1].Direction = ParameterDirection.Input;
            spParam[1].Value = p_intFormNo;

            spParam[2] = new SqlParameter();
            spParam[2].ParameterName = "@strApproveId";
            spParam[2].SqlDbType = SqlDbType.NVarChar;
            spParam[2].Size = 30;
            spParam[2].Direction = ParameterDirection.Input;
            spParam[2].Value = p_strFormApproveId;

            spParam[3] = new SqlParameter();
            spParam[3].ParameterName = "@strActor";
            spParam[3].SqlDbType = SqlDbType.NVarChar;
            spParam[3].Size = 30;
            spParam[3].Direction = ParameterDirection.Input;
            spParam[3].Value = p_strActor;

            spParam[4] = new SqlParameter();
            spParam[4].ParameterName = "@strApproveContent";
            spParam[4].SqlDbType = SqlDbType.NVarChar;
            spParam[4].Size = 512;
            spParam[4].Direction = ParameterDirection.Input;
            spParam[4].Value = p_strApproveContent;

            spParam[5] = new SqlParameter();
            spParam[5].ParameterName = "@strToFormApproveID";
            spParam[5].SqlDbType = SqlDbType.NVarChar;
            spParam[5].Size = 30;
            spParam[5].Direction = ParameterDirection.Input;
            spParam[5].Value = toFormApproveID;

            // Here the bool returned by ExecuteStoreProcedureNonQuery decides success, and only a
            // true result sends "ReturnAction".
            if (sqlConn.ExecuteStoreProcedureNonQuery(SP_FORMENGINE_RETURNFORMBYPHASE, spParam))
            {
                object[] parameters = new object[] { p_strFormKind, p_intFormNo, p_strFormApproveId
                            , p_strActor, p_strApproveContent, toFormApproveID };
                SystemFacade.InvokeApplication(p_strFormKind, p_intFormNo, parameters, "ReturnAction");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the withdraw procedure for one approve record; only the approve id is sent, and
        /// there is no try block, so a database error reaches the caller.
        /// </summary>
        public bool WithdrawFormByPerson(string p_strToApproveId, string p_strActor)
        {
            Connection sqlConn = new Connection();
            SqlParameter[] spParam = new SqlParameter[1];

            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@strFormApproveId";
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            spParam[0].Size = 30;
            spParam[0].Direction = ParameterDirection.Input;
            spParam[0].Value = p_strToApproveId;

            sqlConn.ExecuteStoreProcedureNonQuery(SP_FORMENGINE_WITHDRAWFORMBYFORMAPPROVE, spParam);
            // True whenever the procedure call did not throw.
            return true;
        }


        /// <summary>
        /// "Recall" function
        /// </summary>
        /// <param name="p_strFormKind"></param>
        /// <param name="p_intFormNo"></param>
        /// <param name="p_strRecallOpinion"></param>
        public bool RecallForm(string p_strFormKind, int p_intFormNo, string p_strRecallOpinion)
        {
            // Runs the recall procedure, reads its @strReturn output, then tells the application
            // through "RecalledAction"; any failure is logged and rethrown, so the method returns
            // true or throws, never false.
            try
            {
                Connection sqlConn = new Connection();
                SqlParameter[] spParam = new SqlParameter[4];

                spParam[0] = new SqlParameter();
                spParam[0].ParameterName = "@strFormKind";
                spParam[0].SqlDbType = SqlDbType.NVarChar;
                spParam[0].Size = 30;
                spParam[0].Direction = ParameterDirection.Input;
                spParam[0].Value = p_strFormKind;

                spParam[1] = new SqlParameter();
                spParam[1].ParameterName = "@intFormNo";
                spParam[1].SqlDbType = SqlDbType.Int;
                spParam[1].Size = 4;
                spParam[1].Direction = ParameterDirection.Input;
                spParam[1].Value = p_intFormNo;

                spParam[2] = new SqlParameter();
                spParam[2].ParameterName = "@strRecallOpinion";
                spParam[2].SqlDbType = SqlDbType.NVarChar;
                spParam[2].Size = 512;
                spParam[2].Direction = ParameterDirection.Input;
                spParam[2].Value = p_strRecallOpinion;

                spParam[3] = new SqlParameter();
                spParam[3].ParameterName = "@strReturn";
                spParam[3].SqlDbType = SqlDbType.NVarChar;
                spParam[3].Size = 10;
                spParam[3].Direction = ParameterDirection.Output;
                // SP_FORMENGINE_WITHDRAWFORM holds the recall procedure's name.
                sqlConn.ExecuteStoreProcedureNonQuery(SP_FORMENGINE_WITHDRAWFORM, spParam);
                // The output value is turned to text; a DBNull output gives an empty string.
                string strReturn = spParam[3].Value.ToString();

                // The handler receives kind, number, an empty third slot and the recall opinion.
                object[] parameters = new object[] { p_strFormKind, p_intFormNo, string.Empty, p_strRecallOpinion };
                SystemFacade.InvokeApplication(p_strFormKind, p_intFormNo, parameters, "RecalledAction");
            }
            catch (Exception exc)
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + exc.ToString() + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                // Rethrown after logging so the caller sees the failure; no mail is sent.
                throw;
            }
            return true;
        }

        /// <summary>
        /// Loads the header for this form, sets its status to "SA" and writes the status back;
        /// OriginalSendForm calls it when the engine reports "APPROVER ERROR".
        /// </summary>
        public bool SaveForm(string p_strFormKind, int p_intFormNo)
        {
            try
            {
                FormHeader frmHeader = new FormHeader(p_strFormKind, p_intFormNo);
                frmHeader.FormStatus = "SA";
                // Only the status is written back, so other header fields set on the object are
                // not saved by this call.
                frmHeader.UpdateFormStatus();
                return true;
            }
            catch (Exception exc)
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + exc.ToString() + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                // Errors are logged and reported as false, without mail.
                return false;
            }
        }

        /// <summary>
        /// Runs the delete procedure and then sends "DeletedAction"; the actor is passed only to
        /// the application, not to the procedure.
        /// </summary>
        public bool DeleteForm(string p_strFormKind, int p_intFormNo, string p_strActor)
        {
            Connection sqlConn = new Connection();
            SqlParameter[] spParam = new SqlParameter[2];

            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@strFormKind";
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            spParam[0].Size = 30;
            spParam[0].Direction = ParameterDirection.Input;
            spParam[0].Value = p_strFormKind;

            spParam[1] = new SqlParameter();
            spParam[1].ParameterName = "@intFormNo";
            spParam[1].SqlDbType = SqlDbType.Int;
            spParam[1].Size = 4;
            spParam[1].Direction = ParameterDirection.Input;
            spParam[1].Value = p_intFormNo;

            try
            {
                // The notification runs only after the procedure call returns without an
                // exception; an exception from either is logged and gives false.
                sqlConn.ExecuteStoreProcedureNonQuery(sP_FORMENGINE_DELETEFORM, spParam);
                object[] parameters = new object[] { p_strFormKind, p_intFormNo, p_strActor };
                SystemFacade.InvokeApplication(p_strFormKind, p_intFormNo, parameters, "DeletedAction");
            }
            catch (Exception exc)
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + exc.ToString() + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Apply";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            return true;
        }

        /// <summary>
        /// "Delete Added Approver" function
        /// </summary>
        /// <param name="p_strFormApproveId"></param>
        public bool DeleteAddApprover(string p_strFormApproveId)
        {
            // Runs the procedure that removes an added approver by approve id; any error is logged
            // and gives false.
            try
            {
                Connection sqlConn = new Connection();
                SqlParameter[] spParam = new SqlParameter[1];

                spParam[0] = new SqlParameter();
                spParam[0].ParameterName = "@strFormApproveId";
                spParam[0].SqlDbType = SqlDbType.NVarChar;
                spParam[0].Size = 30;
                spParam[0].Direction = ParameterDirection.Input;
                spParam[0].Value = p_strFormApproveId;

                sqlConn.ExecuteStoreProcedureNonQuery(SP_FORMENGINE_DELETEADDAPPROVER, spParam);
            }
            catch (Exception exc)
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + exc.ToString() + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            return true;
        }

        private bool ReturnFormSendByPhase(string p_strFormKind, int p_intFormNo, string p_strApproveId)
        {
            string strPhaseId = "";
            Connection sqlConn = new Connection();
            SqlParameter[] spParam = new SqlParameter[2];

            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@strFormApproveId";
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            spParam[0].Size = 30;
            spParam[0].Direction = ParameterDirection.Input;
            spParam[0].Value = p_strApproveId;

            spParam[1] = new SqlParameter();
            spParam[1].ParameterName = "@strPhaseId";
            spParam[1].SqlDbType = SqlDbType.NVarChar;
            spParam[1].Size = 30;
            spParam[1].Direction = ParameterDirection.Output;
            // The result set is discarded; only the output parameter is read after the call.
            sqlConn.ExecuteStoreProcedure(SP_FORMENGINE_GETRETURNTOPHASE, spParam);

            // A DBNull output becomes an empty phase id, which is still passed to
            // AssignAgainByPhase.
            strPhaseId = spParam[1].Value.ToString();

            KernelEngine keKernelEngine = new KernelEngine(p_strFormKind, p_intFormNo);
            keKernelEngine.AssignAgainByPhase(strPhaseId);
            return true;
        }

        /// <summary> 
        /// Send Error Mail. 
        /// </summary> 
        /// <param name="strMailContent"></param> 
        private void SendErrorMail(string strMailContent)
        {
            // Sends the text under the subject "Flow Engine failed!" through
            // InfoFacade.EngineError.
            InfoFacade infFacade = new InfoFacade();
            infFacade.EngineError("Flow Engine failed!", strMailContent);
        }

        /// <summary>
        /// reboundGlobalWork
        /// </summary>
        private void ReboundGlobalWork(string p_strFormApproveID)
        {
            // The source site name comes from the Source_Site cookie of the current request;
            // without that cookie, or when it is empty, no remote work is done.
            string strSourceSiteName = string.Empty;
            if (HttpContext.Current.Request.Cookies["Source_Site"] != null)
            {
                strSourceSiteName = HttpContext.Current.Request.Cookies["Source_Site"].Value;
            }
            // Filled from the REBOUND_SERVICE column of the source site's system record.
            string wsUrl = string.Empty;
            string strErrorInfor = string.Empty;

            // Rebound System
            if (strSourceSiteName != null && strSourceSiteName.Length > 0 && this.CheckGlobalWork(p_strFormApproveID))
            {
                // Get Web Service Url
                wsUrl = this.GlobalGetSystemInformation(strSourceSiteName, "REBOUND_SERVICE");
                // An empty address, which is also what GlobalGetSystemInformation returns when the
                // site has no record, is logged as WS_Error and thrown, and ActiveFormApprove's
                // catch turns it into false.
                if (wsUrl == "")
                {
                    // The message carries the time, site name and approve id so the failed call
                    // can be traced in the log.
                    strErrorInfor = DateTime.Now + " Call GlobalWorkRebound failed: not find the web service path of " + strSourceSiteName +" Parameters:"+p_strFormApproveID ;
                    LogEntry tempLogEntry = new LogEntry();
                    tempLogEntry.Category = "WS_Error";
                    tempLogEntry.Module = "GlobalWS";
                    tempLogEntry.Level = "Error";
                    tempLogEntry.Message = strErrorInfor;
                    Logger.Write(tempLogEntry);
                    throw new Exception(strErrorInfor);
                }
                bool blnResult = false;
                try
                {
                    // Get Current System Name
                    string strCurrentSystemName = new ConfigEntryManager().MiscEntry.SystemName;
                    
                    // Call Web Service
                    GlobalWS objWS = new GlobalWS();
                    // The service address is set for each call from the database value, not from
                    // configuration.
                    objWS.Url = wsUrl;
                    // Sends the approve id and this system's configured name to the remote site; a
                    // false result is treated as a failure below.
                    blnResult = objWS.UpdateGlobalWork(p_strFormApproveID, strCurrentSystemName);
                }
                catch (Exception exc)
                {
                    LogEntry weLogEntry = new LogEntry();
                    weLogEntry.Category = "WS_Error";
                    weLogEntry.Module = "GlobalWS";
                    weLogEntry.Level = "Error";
                    weLogEntry.Message = DateTime.Now + " Call GlobalWorkRebound causes Exception :" + exc.ToString() + " Parameters:" + p_strFormApproveID + "," + strSourceSiteName;
                    Logger.Write(weLogEntry);
                    // Logged with the site name and rethrown, so the caller's catch reports the
                    // failure.
                    throw;
                }

                // Success is logged at Info level in the WS_Info category.
                if (blnResult)
                {
                    LogEntry tempLogEntry = new LogEntry();
                    tempLogEntry.Category = "WS_Info";
                    tempLogEntry.Module = "GlobalWS";
                    tempLogEntry.Level = "Info";
                    tempLogEntry.Message = DateTime.Now + " Call GlobalWorkRebound successfully: Parameters:" + p_strFormApproveID + "," + strSourceSiteName;
                    Logger.Write(tempLogEntry);
                }
                else
                {
                    strErrorInfor = DateTime.Now + " Call GlobalWorkRebound failed: Parameters:" + p_strFormApproveID + "," + strSourceSiteName;

                    LogEntry tempLogEntry = new LogEntry();
                    tempLogEntry.Category = "WS_Error";
                    tempLogEntry.Module = "GlobalWS";
                    tempLogEntry.Level = "Error";
                    tempLogEntry.Message = strErrorInfor;
                    Logger.Write(tempLogEntry);
                    // A false reply is logged and thrown like a failed call, so callers see only
                    // one kind of failure.
                    throw new Exception(strErrorInfor);
                }
            }
        }

        /// <summary>
        /// Checks whether the form approve record is a global work.
        /// </summary>
        private bool CheckGlobalWork(string p_strFormApproveID)
        {
            // A null or empty approve id returns false without querying the database.
            if (p_strFormApproveID == "" || p_strFormApproveID == null)
            {
                return false;
            }

            Connection sqlConn = new Connection();
            SqlParameter[] parameter = new SqlParameter[2];
            parameter[0] = new SqlParameter();
            parameter[0].ParameterName = "@strFormApproveID";
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].SqlDbType = SqlDbType.NVarChar;
            parameter[0].Value = p_strFormApproveID;
            parameter[1] = new SqlParameter();
            parameter[1].ParameterName = "@RETURN_VALUE";
            parameter[1].Direction = ParameterDirection.ReturnValue;
            parameter[1].SqlDbType = SqlDbType.Int;
            // The result comes back through the procedure's return value, read from the
            // ReturnValue parameter after the call.
            sqlConn.ExecuteStoreProcedureNonQuery(SP_GLOBALCHECKGLOBALWORK, parameter);

            // [Return] 0 IsGlobalWork
            // [Return] 1 NotIsGlobalWork
            if ((int)parameter[1].Value == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// FormEngine GlobalGetSystemInformation
        /// </summary>
        /// <param name="p_strSystemName"></param>
        /// <param name="p_strInfo"></param>
        public string GlobalGetSystemInformation(string p_strSystemName, string p_strInfo)
        {
            // Looks up the system record for a site name and returns one column, named by
            // p_strInfo, from the first row of the first table; ReboundGlobalWork passes
            // "REBOUND_SERVICE".
            Connection sqlConn = new Connection();
            SqlParameter[] spParam = new SqlParameter[1];

            //Input System Name
            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@strSystemName";
            spParam[0].Direction = ParameterDirection.Input;
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            spParam[0].Value = p_strSystemName;
            DataSet dstSysInfo = sqlConn.ExecuteStoreProcedure(SP_GLOBALGETSYSTEMINFORMATION, spParam);
            // A null result or a table with no rows gives "", which callers treat as not found.
            if (dstSysInfo != null && dstSysInfo.Tables[0].Rows.Count > 0)
            {
                return TableFields.GetStringValue(dstSysInfo.Tables, 0, 0, p_strInfo);
            }
            return "";
        }

        #region Add V3.2.1 Function
        /// <summary>
        /// "Add Approver" by admin
        /// </summary>
        /// <param name="p_strFormApproveId">[Must]:FormApproveID</param>
        /// <param name="p_strFormPhaseId">[Must]:FormPhaseID</param>
        /// <param name="p_strOperator">[Must]:EmpID</param>
        /// <param name="p_strApprover">[Must]:EmpID</param>
        /// <param name="p_intSerial">[Must]:Serial</param>
        /// <param name="p_strRoleName">Optional</param>
        /// <param name="p_strAddApproveType">[Must]:AddDealer/AddApprover</param>
        /// <param name="p_boolChangeApproveSerial">[Must]:Yes/No</param>
        /// <param name="p_strAddReason">Optional</param>
        public bool AddApproverbyAdmin(string p_strFormApproveId,
            string p_strFormPhaseId, string p_strOperator, string p_strApprover,
            int p_intSerial, string p_strRoleName, string p_strAddApproveType,
            bool p_boolChangeApproveSerial, string p_strAddReason)
        {
            // The engine is not bound to a form; the approve id and phase id identify where the
            // approver goes.
            KernelEngine kernelEngine = new KernelEngine();
            // Starts at "zh-TW" and is replaced by the configured default language; if reading the
            // configuration fails, the method logs and returns false before adding anything.
            string strLanguageID = "zh-TW";
            try
            {
                strLanguageID = new ConfigEntryManager().LanguageEntry.DefaultLanguage;
            }
            catch(Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }

            if (p_strRoleName == null || p_strRoleName.Trim() == "")
            {
                // The default role name is the operator's display name in brackets followed by
                // resource text 1080 in the chosen language; the lookup runs outside any try
                // block, so its errors reach the caller.
                p_strRoleName = "[" + this.GetApproveRoleName(p_strOperator)  + "]"
                    + CommonResource.GetValue(strLanguageID, 1080);
            }

            try
            {
                // The add type is passed as the caller's string and the serial flag as a bool,
                // with no mapping, unlike ApproverAdd, which converts its enums.
                kernelEngine.AddApproverByAdmin(p_strFormApproveId
                    , p_strFormPhaseId, p_strOperator, p_strApprover, p_intSerial
                        , p_strRoleName, p_strAddApproveType
                        , p_boolChangeApproveSerial, p_strAddReason);
            }
            catch (Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false; 
            }
            return true;
        }

        /// <summary>
        /// Static, so it can be called without an instance; true only when the procedure's return
        /// value is 1, and any other value or a failed call gives false.
        /// </summary>
        public static bool CheckFormApprove(string p_strFormApproveID
            , string p_strApprover, string p_strFormKind, int p_intFormNo)
        {
            Connection sqlConn = new Connection();
            SqlParameter[] spParam = new SqlParameter[5];    

            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@p_strApproveId";
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            spParam[0].Direction = ParameterDirection.Input;
            spParam[0].Value = p_strFormApproveID;

            spParam[1] = new SqlParameter();
            spParam[1].ParameterName = "@p_strApprover";
            spParam[1].SqlDbType = SqlDbType.NVarChar;
            spParam[1].Direction = ParameterDirection.Input;
            spParam[1].Value = p_strApprover;

            spParam[2] = new SqlParameter();
            spParam[2].ParameterName = "@p_strFormKind";
            spParam[2].SqlDbType = SqlDbType.NVarChar;
            spParam[2].Direction = ParameterDirection.Input;
            spParam[2].Value = p_strFormKind;

            spParam[3] = new SqlParameter();
            spParam[3].ParameterName = "@p_intFormNo";
            spParam[3].SqlDbType = SqlDbType.Int;
            spParam[3].Direction = ParameterDirection.Input;
            spParam[3].Value = p_intFormNo;

            spParam[4] = new SqlParameter();
            // This parameter has no name; its ReturnValue direction is what makes it receive the
            // procedure's return value.
            spParam[4].SqlDbType = SqlDbType.Int;
            spParam[4].Direction = ParameterDirection.ReturnValue;

            try
            {
                sqlConn.ExecuteStoreProcedureNonQuery(SP_CHECKFORMAPPROVE, spParam);
            }
            catch (Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                // The failure is logged, and the form approve is not confirmed.
                return false;
            }
            // The return value is compared as text: 1 gives "1" and true, while 0 or any other
            // number gives false.
            string strResult = spParam[4].Value.ToString();
            if (strResult == "1")
            {
                return true;
            }
            return  false;
        }

        /// <summary>
        /// Asks the database whether the form is flagged by the direct-approval check; true only
        /// when the return value is 1.
        /// </summary>
        public bool CheckFormAPDirectly(string p_strFormKind, int p_intFormNo )
        {
            Connection sqlConn = new Connection();
            SqlParameter[] spParam = new SqlParameter[3];

            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@strFormKind";
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            spParam[0].Direction = ParameterDirection.Input;
            // A null kind is sent as an empty string rather than as a null value.
            spParam[0].Value = (p_strFormKind!=null)?p_strFormKind:"";

            spParam[1] = new SqlParameter();
            spParam[1].ParameterName = "@intFormNo";
            spParam[1].SqlDbType = SqlDbType.Int;
            spParam[1].Direction = ParameterDirection.Input;
            spParam[1].Value = p_intFormNo;

            spParam[2] = new SqlParameter();
            spParam[2].SqlDbType = SqlDbType.Int;
            spParam[2].Direction = ParameterDirection.ReturnValue;

            try
            {
                sqlConn.ExecuteStoreProcedureNonQuery(SP_CHECKFORMAPDIRECTLY, spParam);
            }
            catch (Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Other";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                // The failure is logged, and the form is not taken as approved directly.
                return false;
            }
            // The return value is cast straight to int; 1 gives true and anything else false.
            int intResult = (int)spParam[2].Value;
            if (intResult == 1)
            {
                return true;
            }
            return false; 

        }
        #endregion

        #region Add approver to an approved form
        /// <summary>
        /// Lets the engine refresh the form's records after an approver has been added to an
        /// approve record; errors are logged and give false.
        /// </summary>
        public bool UpdateInfoAfterAddApprover(string p_strFormApproveID)
        {
            KernelEngine kernelEngine = new KernelEngine();
            try
            {
                kernelEngine.UpdateInfoAfterAddApprover(p_strFormApproveID);
            }
            catch (Exception exc)
            {
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = exc.ToString();
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Activates the waiting approve records of the next serial directly on each FormApprove
        /// record, without going through KernelEngine.ActiveFormApprove or notifying another site.
        /// </summary>
        public bool ActiveFormApproveWithoutMail(string p_strFormKind, int p_intFormNo)
        {
            // Holds the serial of the first "W" record activated; 0 means none has been activated
            // yet.
            int intIsParallel = 0;
            try
            {
                Zallaro.Flower.FormEngine.FormApproveList oList = new FormEngine.FormApproveList();
                oList.InstallData(p_strFormKind, p_intFormNo);
                // Records are walked in list order. Example with (status, serial): (X,1), (W,2),
                // (W,2), (W,3), (U,4): the two serial-2 records are activated, the serial-3 record
                // is skipped, and the loop stops at the "U" record.
                for (int i=0; i<oList.Count;i++)
                {
                    FormApprove frmApprove = oList[i];
                    // The first "U" record ends the walk, so no record after it is activated even
                    // if it is waiting.
                    if (frmApprove.ApproveStatus == "U")
                    {
                        break;
                    }
                    if (intIsParallel == 0)
                    {
                        if (frmApprove.ApproveStatus == "W")
                        {
                            // If this record's serial is 0, the marker stays 0, and the next "W"
                            // record is treated as the first one too.
                            intIsParallel = frmApprove.ApproveSerial;
                            frmApprove.ActiveApproveRecord();
                        }
                    }
                    else
                    {
                        // Only waiting records sharing the first activated record's serial are
                        // activated; a waiting record of another serial is skipped and the walk
                        // goes on.
                        if (frmApprove.ApproveStatus == "W"
                            && frmApprove.ApproveSerial == intIsParallel)
                        {
                                frmApprove.ActiveApproveRecord();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + err.ToString() + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                // An error from loading the list or activating a record logs and returns false;
                // records activated before the error stay activated.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reassign by approveID
        /// </summary>
        /// <param name="p_strApproveId"></param>
        public  DataSet GetApproveByApproveID(string p_strApproveId)
        {
            // Returns the approve data for one approve id as a DataSet from the install procedure,
            // or null after logging when the call fails.
            Connection sqlConn;
            SqlParameter[] spParam;
            try
            {
                sqlConn = new Connection();

                spParam = new SqlParameter[1];
                spParam[0] = new SqlParameter();
                spParam[0].ParameterName = "@strFormApproveId";
                spParam[0].SqlDbType = SqlDbType.NVarChar;
                // This id is declared as at most 50 characters, where other methods in this class
                // use 30.
                spParam[0].Size = 50;	
                spParam[0].Direction = ParameterDirection.Input;
                spParam[0].Value = p_strApproveId;

                return sqlConn.ExecuteStoreProcedure(SP_FORMENGINEINSTALLFORMAPPROVE, spParam);
            }
            catch (Exception exc)
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + exc.ToString() + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);
                return null;
            }
        }

        /// <summary>
        /// change(not modify)  in stage of approving by approver
        /// </summary>
        /// <param name="p_strFormApproveId"></param>
        public string ModifyApproving(string p_strFormApproveId)
        {
            // Returns the engine's string result for the approve id unchanged; an exception is
            // logged and gives an empty string.
            KernelEngine kernelEngine;
            try
            {
                kernelEngine = new KernelEngine();
                string result = kernelEngine.ModifyApproving(p_strFormApproveId);
                return result;
            }
            catch (Exception exc)
            {
                string strErrorInfor = Log.GetHeaderString();
                strErrorInfor += "\n<ErrorInfor>" + exc.ToString() + "\n</ErrorInfor>";
                WebErrorLogEntry weLogEntry = new WebErrorLogEntry();
                weLogEntry.Category = "Web_Error";
                weLogEntry.Module = "Approve";
                weLogEntry.Level = "Error";
                weLogEntry.Message = strErrorInfor;
                ZallaRo.FlowER.Logging.Logger.Write(weLogEntry);

                return "";
            }
        }

        #region HurryLimit Indicator
        public string GetHurryLimit( string p_strFormKind, int p_strFormNo )
        {
            Connection sqlConn = new Connection();
            SqlParameter[] spParam = new SqlParameter[3];            

            spParam[0] = new SqlParameter();
            spParam[0].ParameterName = "@strFormKind";
            spParam[0].SqlDbType = SqlDbType.NVarChar;
            spParam[0].Size = 30;
            spParam[0].Direction = ParameterDirection.Input;
            spParam[0].Value = p_strFormKind;

            spParam[1] = new SqlParameter();
            spParam[1].ParameterName = "@strFormNO";
            spParam[1].SqlDbType = SqlDbType.Int;
            spParam[1].Direction = ParameterDirection.Input;
            spParam[1].Value = p_strFormNo;

            spParam[2] = new SqlParameter();
            spParam[2].ParameterName = "@strReturn";
            spParam[2].Direction = ParameterDirection.Output;
            spParam[2].SqlDbType = SqlDbType.NVarChar;
            spParam[2].Size = 50;

            // The result set is discarded; only the output parameter matters.
            sqlConn.ExecuteStoreProcedure(SP_FACADE_GETHURRYLIMIT, spParam);
            // A DBNull output turns into an empty string through ToString.
            return spParam[2].Value.ToString();
        }
        #endregion
    }
}
