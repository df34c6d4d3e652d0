/*
 * Wraps stored procedures for mobile logon checks, approval lists and button checks, and drives a
 * "continue approval" walk through a per-employee XML file. GetContinueWorkUrl is the entry point
 * for that walk. It calls GetApproveRow to step through the file that GenerateXmlApproveFile wrote
 * at the path from GetApproveFileName. When no row comes back, it rebuilds the file from the
 * database and starts again at the first row. The file on disk is the only state shared between
 * calls; the class has no fields. Each database method builds its own Connection, and its
 * parameter array must match the procedure's names, directions and output slots.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Zallaro.Flower.Common.Database;
using Zallaro.Flower.FormEngine;

namespace Zallaro.Flower.Facade
{

    public class MobileFacade
    {
        public MobileFacade()
        {
        }
        public bool CheckErrorLogonTimes(string p_strUserName)
        {
            string strLoginName = p_strUserName;
            Connection conn = new Connection(DatabaseType.AccessGTSDB);   //SQL Table 

            SqlParameter[] parameters = {
                                            new SqlParameter("@strLoginName", SqlDbType.VarChar),
                                            new SqlParameter(),
                                        };
            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].Value = strLoginName;

            // This parameter was created empty, so its name, direction and type must all be set
            // here before the call.
            parameters[1].ParameterName = "@Result";
            parameters[1].Direction = ParameterDirection.Output;
            parameters[1].SqlDbType = SqlDbType.Int;

            conn.ExecuteStoreProcedureNonQuery("usp_MobileFacade_CheckLogonErrorTimes", parameters);

            // Output values are filled only by the call above, so this read must stay after it.
            int intResult = (int)parameters[1].Value;
            if( intResult == 1 ) //错误的登入次数小於N, 可以继续验证登入
                return true;
            else
                return false;
        }

        public void AddErrorLogonTimes(string p_strUserName)
        {
            string strLoginName = p_strUserName;
            Connection conn = new Connection(DatabaseType.AccessGTSDB);   //SQL Table 

            SqlParameter[] parameters = {
                                            new SqlParameter("@strLoginName", SqlDbType.VarChar),
                                        };
            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].Value = strLoginName;
            
            conn.ExecuteStoreProcedureNonQuery("usp_MobileFacade_AddLogonErrorTimes", parameters);
        }

        public int CheckSecurity(string p_strUserName, string p_strPassword, string p_strSiteCode, int p_intNtLogonFlag)
        {
            string strLoginName = p_strUserName;

            Connection conn = new Connection(DatabaseType.AccessGTSDB);   //SQL Table 
            SqlParameter[] parameters = {
                                            new SqlParameter("@strLoginName", SqlDbType.VarChar),
                                            new SqlParameter("@strPassword", SqlDbType.VarChar),
                                            new SqlParameter("@strSiteCode", SqlDbType.VarChar),
                                            new SqlParameter("@intNtLogon", SqlDbType.Int),
                                                                        
                                            new SqlParameter(),
                                        };

            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].Value = strLoginName;

            parameters[1].Direction = ParameterDirection.Input;
            parameters[1].Value =  p_strPassword;
            
            parameters[2].Direction = ParameterDirection.Input;
            parameters[2].Value = p_strSiteCode;
            
            parameters[3].Direction = ParameterDirection.Input;
            parameters[3].Value = p_intNtLogonFlag;
            
            // The output parameter sits last, so this index must move if inputs are added before
            // it.
            parameters[4].ParameterName = "@intFlag";
            parameters[4].Direction = ParameterDirection.Output;
            parameters[4].SqlDbType = SqlDbType.Int;

            conn.ExecuteStoreProcedureNonQuery("usp_MobileFacade_CheckLogonAuthority", parameters);
            return (int)parameters[4].Value;
        }


        public DataSet LoadApproveList(string p_strEmpID, string p_strFormKind, string p_strLanguageType)
        {
            Connection conn = new Connection(DatabaseType.AccessGTSDB);   //SQL Table    

            SqlParameter[] parameters = {
                                            new SqlParameter("@p_strEmp_ID",SqlDbType.VarChar),
                                            new SqlParameter("@p_intTotalCount",SqlDbType.Int),
											new SqlParameter("@p_strFormKind",SqlDbType.VarChar),
											new SqlParameter("@p_strLanguageType",SqlDbType.VarChar),
                                        };

            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].Value = p_strEmpID;

            parameters[1].Direction = ParameterDirection.Output;

			parameters[2].Direction = ParameterDirection.Input;
			parameters[2].Value = p_strFormKind;

            parameters[3].Direction = ParameterDirection.Input;
            parameters[3].Value = p_strLanguageType;

            return conn.ExecuteStoreProcedure("usp_MobileFacade_QueryApproveListByEmpID", parameters);
        }

        public DataSet LoadApproveList(string p_strEmpID, string p_strFormKind)
        {
            Connection conn = new Connection(DatabaseType.AccessGTSDB);   //SQL Table    

            SqlParameter[] parameters = {
                                            new SqlParameter("@p_strEmp_ID",SqlDbType.VarChar),
                                            new SqlParameter("@p_intTotalCount",SqlDbType.Int),
											new SqlParameter("@p_strFormKind",SqlDbType.VarChar),
                                        };

            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].Value = p_strEmpID;

            parameters[1].Direction = ParameterDirection.Output;

			parameters[2].Direction = ParameterDirection.Input;
			parameters[2].Value = p_strFormKind;

            return conn.ExecuteStoreProcedure("usp_MobileFacade_QueryApproveListByEmpID", parameters);
        }
        public void GenerateXmlApproveFile(string empID, string queryFormKind, string xmlApproveFile)
        {
            DataSet dataSet = new DataSet("ContinueApproveList");
            dataSet = this.GetContinueApproveList(empID, queryFormKind);
            // Replaces whatever the file held before; GetApproveRow and IsLastWork read only this
            // file, not the database.
            dataSet.WriteXml(xmlApproveFile);
            dataSet.Dispose();
            dataSet = null;
        }

        /// <summary>
        /// Builds "&lt;base dir&gt;XML_Approve_Source\&lt;empID without dots&gt;.xml" and creates
        /// the folder on first use so later writes succeed. For example, "a.b" and "ab" both map to
        /// "ab.xml".
        /// </summary>
        public string GetApproveFileName(string empID)
        {
            string xmlApproveFile = AppDomain.CurrentDomain.BaseDirectory + @"XML_Approve_Source\";
            string fileName = empID.Replace(".", "") + ".xml";
            if( !System.IO.Directory.Exists(xmlApproveFile))
                System.IO.Directory.CreateDirectory( xmlApproveFile );
            xmlApproveFile += fileName;
            return xmlApproveFile;
        }

        /// <summary>
        /// These rows become the XML list, so GetApproveRow needs a FORM_APPROVE_ID column and
        /// GetContinueWorkUrl also needs FORM_KIND and FORM_NO.
        /// </summary>
        public DataSet GetContinueApproveList(string p_strEmp_ID, string p_strFormKind)
        {
            Connection conn = new Connection(DatabaseType.AccessGTSDB);   //SQL Table    
            SqlParameter[] parameters = {
                                            new SqlParameter("@p_strEmp_ID",SqlDbType.VarChar),
                                            new SqlParameter("@p_strFormKind",SqlDbType.VarChar),
                                        };
            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].Value = p_strEmp_ID;

            parameters[1].Direction = ParameterDirection.Input;
            parameters[1].Value = p_strFormKind;

            return conn.ExecuteStoreProcedure("usp_MobileFacade_GetContinueApproveList", parameters);
        }
        /// <summary>
        /// Returns null when the file is missing or holds no rows. With isDelApprovedRow set, it
        /// also removes formApproveID from the file and rewrites the file.
        /// </summary>
        public DataRow GetApproveRow(string formApproveID, string direction, string xmlApproveFile, bool isDelApprovedRow)
        {
            DataRow dr = null;
            if( !System.IO.File.Exists(xmlApproveFile))
                return null;
            
            string m_XSD = AppDomain.CurrentDomain.BaseDirectory + @"xsl\ContinueApprove.xsd";
            DataSet dataSet = new DataSet("ContinueApproveList");
            // The schema is loaded first and any inline schema is ignored, so tables and columns
            // come from ContinueApprove.xsd rather than from the file.
            dataSet.ReadXmlSchema(m_XSD);
            dataSet.ReadXml(xmlApproveFile, XmlReadMode.IgnoreSchema);
            if (dataSet == null || dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
                return null;

            int rowCount = dataSet.Tables[0].Rows.Count;
            int pos = 0;
            // An empty id starts at row 0, and an id not found also leaves pos at 0, so an unknown
            // id behaves like the first row.
            if( formApproveID == "" )
                pos = 0;
            else
            {
               for (int index = 0; index < dataSet.Tables[0].Rows.Count; index++)
                {
                    if (dataSet.Tables[0].Rows[index]["FORM_APPROVE_ID"].ToString() == formApproveID)
                    {
                        pos = index;
                        break;
                    }
                }
            }
            
            // Moves wrap around the list: with 3 rows, PREVIOUS from pos 0 gives row 2 and NEXT
            // from pos 2 gives row 0. Any unrecognised direction acts like NEXT.
            switch (direction)
            {
                case "PREVIOUS":
                    if (pos - 1 >= 0)
                        dr = dataSet.Tables[0].Rows[pos - 1];
                    else
                        dr = dataSet.Tables[0].Rows[rowCount - 1];
                    break;
                case "CURRENT":
                    dr = dataSet.Tables[0].Rows[pos];
                    break;
                case "NEXT":
                    if (pos + 1 < rowCount)
                        dr = dataSet.Tables[0].Rows[pos + 1];
                    else
                        dr = dataSet.Tables[0].Rows[0];
                    break;
                default:
                    if (pos + 1 < rowCount)
                        dr = dataSet.Tables[0].Rows[pos + 1];
                    else
                        dr = dataSet.Tables[0].Rows[0];
                    break;
            }
            // The chosen row is cleared when it is the row about to be deleted. That happens with
            // CURRENT, or with a one-row list where NEXT wraps back to row 0. Doing this before
            // Delete keeps the method from returning a detached row.
            if (isDelApprovedRow && formApproveID != "")
            {
                if( dr != null )
                {
                    string drFormApproveID = dr["FORM_APPROVE_ID"].ToString();
                    if (formApproveID == drFormApproveID)
                        dr = null;
                }
                DataRow [] drs = dataSet.Tables[0].Select(string.Format("FORM_APPROVE_ID='{0}'", formApproveID));
                if (drs != null && drs.Length > 0)
                {
                    drs[0].Delete();
                    dataSet.Tables[0].AcceptChanges();
                    // The rewrite shrinks the list by one, so the next call and IsLastWork see
                    // only the remaining rows.
                    dataSet.WriteXml(xmlApproveFile, XmlWriteMode.IgnoreSchema);
                }               
            }
            return dr;
        }
        /// <summary>
        /// Returns true when the file is missing, has no table, or has exactly one row. A table
        /// with zero rows returns false.
        /// </summary>
        public bool IsLastWork(string xmlApproveFile)
        {
            if (!System.IO.File.Exists(xmlApproveFile))
                return true;

            string m_XSD = AppDomain.CurrentDomain.BaseDirectory + @"xsl\ContinueApprove.xsd";
            DataSet dataSet = new DataSet("ContinueApproveList");
            dataSet.ReadXmlSchema(m_XSD);
            dataSet.ReadXml(xmlApproveFile, XmlReadMode.IgnoreSchema);
            if (dataSet == null || dataSet.Tables.Count == 0)
                return true;
            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count == 1)
                return true;
            return false;
        }

        public string GetContinueWorkUrl(string formApproveID, bool isApprove, string direction, string m_XmlApproveFile, string p_strEmpID, string p_strFormKind, string p_strRegion)
        {
            string _formApproveID = formApproveID;
            string formKind = null;
            string formNo = null;
            string url = null;

            // isApprove doubles as the delete flag, so an approved form leaves the file before the
            // next form is picked.
            DataRow dataRow = this.GetApproveRow(_formApproveID, direction, m_XmlApproveFile, isApprove);
            if (dataRow != null)
            {
                _formApproveID = dataRow["FORM_APPROVE_ID"].ToString();
                formKind = dataRow["FORM_KIND"].ToString();
                formNo = dataRow["FORM_NO"].ToString();
            }
            else
            {
                // No row came back, either because the file was missing or empty or because the
                // only row was just approved. The list is reloaded from the database and its first
                // row is taken without deleting anything.
                this.GenerateXmlApproveFile(p_strEmpID, p_strFormKind, m_XmlApproveFile);
                dataRow = GetApproveRow("", "CURRENT", m_XmlApproveFile, false);
                if (dataRow != null)
                {
                    _formApproveID = dataRow["FORM_APPROVE_ID"].ToString();
                    formKind = dataRow["FORM_KIND"].ToString();
                    formNo = dataRow["FORM_NO"].ToString();
                }
            }
            dataRow = null;
            // formKind stays null when even the reloaded list is empty, and the method then
            // returns a null url.
            if (formKind != null)
            {
                // Checked after any deletion above, so it reflects the rows still waiting.
                bool isLastWork = IsLastWork(m_XmlApproveFile);
                string rootPath = System.AppDomain.CurrentDomain.BaseDirectory;
                // The folder and page name come from p_strFormKind, not from the row's FORM_KIND,
                // and dots are removed only from the page name. For example, "HR.LEAVE" gives
                // FORMS/HR.LEAVE/HRLEAVEV.aspx.
                string physicalApproveFilePath = rootPath + @"FORMS/" + p_strFormKind + @"/" + p_strFormKind.Replace(".", "") + @"V.aspx";
                string physicalApproveFilePath_asp = rootPath + @"FORMS/" + p_strFormKind + @"/" + p_strFormKind.Replace(".", "") + @"V.asp";
                
                string mobileWebVirtualPath = new Zallaro.Flower.Common.Config.MobileEntry().MobileWebVirtualPath;
                // Ensures a trailing slash so the concatenations below form a path.
                if( ! mobileWebVirtualPath.EndsWith("/"))
                    mobileWebVirtualPath += "/";

                // Pages are tried in order: the form's .aspx page, then its .asp page, then the
                // generic FormDetail.aspx. IfLastRecord carries bool.ToString(), which is "True"
                // or "False".
                if (System.IO.File.Exists(physicalApproveFilePath))
                {
                    string virtualApproveFilePath = mobileWebVirtualPath + @"FORMS/" + p_strFormKind + @"/" + p_strFormKind.Replace(".", "") + @"V.aspx";
                    url = virtualApproveFilePath + "?FormKind=" + formKind +
                        "&FormNO=" + formNo +
                        "&FormApproveID=" + _formApproveID +
                        "&LogonID=" + p_strEmpID+
                        "&LogonRegion="+p_strRegion+
                        "&IfLastRecord=" + isLastWork.ToString();
                }
                else if (System.IO.File.Exists(physicalApproveFilePath_asp))
                {
                    string virtualApproveFilePath = mobileWebVirtualPath + @"FORMS/" + p_strFormKind + @"/" + p_strFormKind.Replace(".", "") + @"V.asp";
                    url = virtualApproveFilePath + "?FormKind=" + formKind +
                         "&FormNO=" + formNo +
                         "&FormApproveID=" + _formApproveID +
                         "&LogonID=" + p_strEmpID +
                         "&LogonRegion="+p_strRegion+
                        "&IfLastRecord=" + isLastWork.ToString();
                }
                else
                {
                   
                    url = mobileWebVirtualPath+ "FormDetail.aspx?FormKind=" + formKind +
                          "&FormNO=" + formNo +
                          "&FormApproveID=" + _formApproveID +
                          "&LogonID=" + p_strEmpID +
                          "&IfLastRecord=" + isLastWork.ToString()+
                          "&LogonRegion="+p_strRegion;
                }
            }
            return url;
        }

        /// <summary>
        /// Maps approve type Y, N, P or C to the button APPROVE, REJECT, PASS or EXIT. It returns
        /// true at the first matching FUNCTION_BUTTON row; an unknown code or a null reader gives
        /// false.
        /// </summary>
        public bool CheckButtonAction(string p_strApproveType, string p_strCallerID, string p_strCallPhaseID, string p_strCalledPhaseID, string p_strFormKind, int p_intFormNo)
        {
            bool isFound = false;
            FormFacade m_FormFacade = new FormFacade();
            SqlDataReader drFormButton = m_FormFacade.GetFormButton(p_strCallerID, p_strCallPhaseID, p_strCalledPhaseID, p_strFormKind, p_intFormNo);
            if (drFormButton != null)
            {
                while (drFormButton.Read())
                {
                    if (p_strApproveType == "Y" && drFormButton["FUNCTION_BUTTON"].ToString() == "APPROVE")
                    {
                        isFound = true;
                        break;
                    }
                    else if (p_strApproveType == "N" && drFormButton["FUNCTION_BUTTON"].ToString() == "REJECT")
                    {
                        isFound = true;
                        break;
                    }
                    else if (p_strApproveType == "P" && drFormButton["FUNCTION_BUTTON"].ToString() == "PASS")
                    {
                        isFound = true;
                        break;
                    }
                    else if (p_strApproveType == "C" && drFormButton["FUNCTION_BUTTON"].ToString() == "EXIT")
                    {
                        isFound = true;
                        break;
                    }
                }
                // Closed here because this method owns the reader it received from GetFormButton.
                drFormButton.Close();
                drFormButton = null;
            }
            return isFound;
        }
        public System.Data.DataSet GetGlobalSystemList()
        {
            Connection conn = new Connection(DatabaseType.AccessGTSDB);   //SQL Table    

            // An empty array, because the procedure is called with no arguments.
            SqlParameter[] parameters = {
                                       
                                        };
            return conn.ExecuteStoreProcedure("usp_MobileFacade_GetSystemList", parameters);
        }
    }
}
