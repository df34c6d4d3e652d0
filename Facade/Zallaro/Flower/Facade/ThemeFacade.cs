/*
 * Stores and loads custom UI theme settings in SQL Server and renders theme CSS files from
 * templates. GetThemeList calls a stored procedure with the language as a parameter, while
 * GetCustomerUI, GetCompanyColorUI and SaveCustomerUI build SQL text with single quotes doubled.
 * SaveCustomerUI always saves the row under the code CUSTOM, whose CSS name CUSTOM_flower.css
 * matches the file that GenerateCssFile writes into both the web home and admin css folders.
 * GeneratePreviewCss renders the same web template into a new GUID-named file, so a preview never
 * overwrites the live file. The class keeps no state: each method creates its own Connection or
 * ConfigEntryManager.
 */
using System;
using Zallaro.Flower.Common;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Config;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// 与自定义界面颜色相关的Facade类
	/// </summary>
	public class ThemeFacade
	{
		public ThemeFacade()
		{
		}
		private const string SP_GET_THEMELIST = "sp_Facade_GetThemeList";

        /// <summary>
        /// 取系统主题的列表
        /// </summary>
        /// <param name="languageType"></param>
        /// <returns></returns>
        public DataSet GetThemeList(string languageType)
        {
			// The language code is sent as an NVarChar input parameter, not spliced into SQL text,
			// so it needs no quote escaping.
			SqlParameter[] sqlparas = new SqlParameter[1];		
			sqlparas[0] = new SqlParameter();
			sqlparas[0].ParameterName = "@language_type";
			sqlparas[0].Direction = ParameterDirection.Input;
			sqlparas[0].SqlDbType = System.Data.SqlDbType.NVarChar;
			sqlparas[0].Value = languageType;
			Connection cnn = new Connection(DatabaseType.SqlServer);

			return cnn.ExecuteStoreProcedure(SP_GET_THEMELIST, sqlparas);

        }

		/// <summary>
		/// Single quotes are doubled so the value stays inside the string literal, e.g. O'Neil
		/// becomes O''Neil; a null customerCode throws NullReferenceException at Replace.
		/// </summary>
		public DataSet GetCustomerUI(string customerCode)
		{
            //增加客户的CSS选择
			string strsqlGetCustomerUI = String.Format("SELECT * FROM CUSTOMER_UI WHERE CUSTOMER_CODE = '{0}'", customerCode.Replace("'", "''"));
			// Each call opens its own Connection; nothing is cached between calls.
			Connection cnn = new Connection(DatabaseType.SqlServer);
            return cnn.ExecuteQuery(strsqlGetCustomerUI);
		}

		/// <summary>
		/// Looks the theme up in the v_SYSTEM_THEME view by exact name, with quotes doubled as in
		/// GetCustomerUI; a null themeName also throws here.
		/// </summary>
		public DataSet GetCompanyColorUI(string themeName)
		{
			//增强自定义颜色
			string strsqlGetCompanyColor = String.Format("SELECT * FROM v_SYSTEM_THEME WHERE THEME_NAME = '{0}'", themeName.Replace("'", "''"));
			Connection cnn = new Connection(DatabaseType.SqlServer);
			return cnn.ExecuteQuery(strsqlGetCompanyColor);
		}

		/// <summary>
		/// 保存要自定义界面的内容到数据表
		/// </summary>
		/// <param name="themeName">主题名称</param>
		/// <param name="enhenceColor">增亮色</param>
		/// <param name="mainColor">主色</param>
		/// <param name="assistColor">辅色</param>
		/// <param name="textColor">文字颜色</param>
		/// <param name="flowERLogo">FlowER_logo 0-white 1-color</param>
		/// <param name="originalCompanyLogoFileName"></param>
		/// <param name="companyLogoFileName"></param>
		public void SaveCustomerUI(string themeName, string enhenceColor, string mainColor, string assistColor
			, string textColor, string flowERLogo, string originalCompanyLogoFileName, string companyLogoFileName)
		{
			// The customer code is fixed, so every save targets CUSTOM, and the stored CSS name
			// becomes CUSTOM_flower.css, the same file the CSS generators write.
			string customerCode = "CUSTOM"; 
			string cssName = customerCode + "_flower.css";
            // The batch first deletes every CUSTOMER_UI row, so after it runs the table holds only
            // the row inserted next; both statements go out in one ExecuteSqlNonQuery call.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(@"DELETE FROM CUSTOMER_UI; ");
			// Columns take mainColor as FIRST, assistColor as SECOND and textColor as WORDS, and
			// ACTIVE is always 'Y'; a null argument gets through EscapeSql as null, which
			// String.Format renders as empty, so the column receives '' rather than NULL.
			sb.AppendFormat("INSERT INTO CUSTOMER_UI(CUSTOMER_CODE, FIRST_COLOR_VALUE, SECOND_COLOR_VALUE, WORDS_COLOR_VALUE, PICTURE_ORIGIN_NAME, PICTURE_FILE_NAME, CSS_NAME, ACTIVE, ENHENCE_COLOR_VALUE,THEME_NAME,FLOWER_LOGO) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}')"
				, customerCode
				, EscapeSql(mainColor)
				, EscapeSql(assistColor)
				, EscapeSql(textColor)
				, EscapeSql(originalCompanyLogoFileName)
				, EscapeSql(companyLogoFileName)
				, cssName
				, "Y"
				, EscapeSql(enhenceColor)
				, EscapeSql(themeName),
				EscapeSql(flowERLogo)
				);

			Connection cnn = new Connection(DatabaseType.SqlServer);
			cnn.ExecuteSqlNonQuery(sb.ToString());
		}

		/// <summary>
		/// Doubles single quotes like GetCustomerUI does, but passes null through instead of
		/// throwing.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 生成真正的Custom.css文件
		/// </summary>/
		/// <param name="enhenceColor">增亮色</param>
		/// <param name="mainColor">主色</param>
		/// <param name="assistColor">辅色</param>
		/// <param name="textColor">文字颜色</param>
		/// <param name="flowERLogo">FlowER_logo 0-white 1-color</param>
		/// <param name="companyLogo">公司Logo文件名</param>
		public void GenerateCssFile(string enhenceColor, string mainColor, string assistColor
			, string textColor, string flowERLogo, string companyLogo)
        {
            //css为模板形式的新写法
            GenerateWebCss(enhenceColor, mainColor, assistColor, textColor, flowERLogo, companyLogo);
            //生成WebAdmin的css
            GenerateWebAdminCss(enhenceColor, mainColor, assistColor, textColor, flowERLogo, companyLogo);
 
        }

        /// <summary>
        /// Renders Web_CssTemplate.css from the admin directory and writes it as
        /// css/CUSTOM_flower.css under the home directory.
        /// </summary>
        private void GenerateWebCss(string enhenceColor, string mainColor, string assistColor
            , string textColor, string flowERLogo, string companyLogo)
        {
            //系统相关路径
            ConfigEntryManager configEntryMgr = new ConfigEntryManager();

            //物理路径
            string sysHomePDir = configEntryMgr.SystemPathEntry.SysHomePDir;

            // Adds "/" only when neither separator ends the path, e.g. "D:\Flower" becomes
            // "D:\Flower/"; a null stays null, and concatenation then yields the relative path
            // "css/CUSTOM_flower.css".
            if (sysHomePDir != null && !sysHomePDir.EndsWith("/") && !sysHomePDir.EndsWith("\\"))
            {
                sysHomePDir = sysHomePDir + "/";
            }
            //新的图片路径，路径用虚拟
            string adminVirtualPath = configEntryMgr.SystemPathEntry.AdminVirtualPath;
            // The virtual path prefixes image URLs, e.g. "/admin" becomes "/admin/" and the colour
            // logo resolves to "/admin/image/FlowER_Logo_png.png".
            if (adminVirtualPath != null && !adminVirtualPath.EndsWith("/") && !adminVirtualPath.EndsWith("\\"))
            {
                adminVirtualPath = adminVirtualPath + "/";
            }
            //新的CSS的路径
            string templatePath = configEntryMgr.SystemPathEntry.SysAdminPDir + "/SystemConfig/Web_CssTemplate.css";
            string cssString = "";
            // Only "1" picks the colour logo; any other value, null included, picks the white logo
            // file.
            if (flowERLogo == "1")
            {
                flowERLogo = "FlowER_Logo_png.png";
            }
            else
            {
                flowERLogo = "FloweER_logo_white.png";
            }
            // The whole template is read at once, and its encoding is taken from a byte order mark
            // when one is present.
            using (StreamReader reader = new StreamReader(templatePath, true))
            {
                cssString = reader.ReadToEnd();
                reader.Close();
                // Each $Name$ placeholder is replaced everywhere it occurs; a null colour argument
                // removes its placeholder, because String.Replace with a null new value deletes
                // the match.
                cssString = cssString.Replace("$EnhenceColor$", enhenceColor).Replace("$MainColor$", mainColor).Replace("$AssistColor$", assistColor)
                    .Replace("$FontColor$", textColor).Replace("$FlowERLogo$", adminVirtualPath + "image/" + flowERLogo)
                    .Replace("$LogoPath$", adminVirtualPath + "image/" + companyLogo);
            }

            //write the CSS string to the disk
            string webCssPath = sysHomePDir + "css/CUSTOM_flower.css";

            // Append is false, so any existing CUSTOM_flower.css is overwritten with the newly
            // rendered text.
            using (StreamWriter writer = new StreamWriter(webCssPath, false, System.Text.Encoding.Default))
            {
                writer.Write(cssString);
                writer.Close();
            }
        
        }

        /// <summary>
        /// Same rendering as GenerateWebCss, but it reads WebAdmin_CssTemplete.css and writes
        /// css/CUSTOM_flower.css under the admin directory.
        /// </summary>
        private void GenerateWebAdminCss(string enhenceColor, string mainColor, string assistColor
            , string textColor, string flowERLogo, string companyLogo)
        {          
            //系统相关路径
            ConfigEntryManager configEntryMgr = new ConfigEntryManager();

            //物理路径
            string sysAdminPDir = configEntryMgr.SystemPathEntry.SysAdminPDir;

            // Same separator rule as the home directory: a trailing "/" is added only when the
            // path lacks both "/" and "\".
            if (sysAdminPDir != null && !sysAdminPDir.EndsWith("/") && !sysAdminPDir.EndsWith(@"\"))
            {
                sysAdminPDir = sysAdminPDir + "/";
            }
            //新的图片路径，路径用虚拟
            string adminVirtualPath = configEntryMgr.SystemPathEntry.AdminVirtualPath;
            if (adminVirtualPath != null && !adminVirtualPath.EndsWith("/") && !adminVirtualPath.EndsWith("\\"))
            {
                adminVirtualPath = adminVirtualPath + "/";
            }
            //新的CSS的路径
            string templatePath = configEntryMgr.SystemPathEntry.SysAdminPDir + "/SystemConfig/WebAdmin_CssTemplete.css";
            string cssString = "";
            // The same logo choice as the web CSS, so both files point at the same image.
            if (flowERLogo == "1")
            {
                flowERLogo = "FlowER_Logo_png.png";
            }
            else
            {
                flowERLogo = "FloweER_logo_white.png";
            }
            using (StreamReader reader = new StreamReader(templatePath, true))
            {
                cssString = reader.ReadToEnd();
                reader.Close();
                cssString = cssString.Replace("$EnhenceColor$", enhenceColor).Replace("$MainColor$", mainColor).Replace("$AssistColor$", assistColor)
                    .Replace("$FontColor$", textColor).Replace("$FlowERLogo$", adminVirtualPath + "image/" + flowERLogo)
                    .Replace("$LogoPath$", adminVirtualPath + "image/" + companyLogo);
            }

            //write the CSS string to the disk
            string webAdminCssPath = sysAdminPDir + "css/CUSTOM_flower.css";
            // Overwrites the admin copy of the live theme file.
            using (StreamWriter writer = new StreamWriter(webAdminCssPath, false, System.Text.Encoding.Default))
            {
                writer.Write(cssString);
                writer.Close();
            }
        }

        /// <summary>
        /// 生成用于实时预览效果的css文件
        /// </summary>
        /// <param name="enhenceColor"></param>
        /// <param name="mainColor"></param>
        /// <param name="assistColor"></param>
        /// <param name="textColor"></param>
        /// <param name="flowERLogo"></param>
        /// <param name="companyLogo"></param>
        /// <returns></returns>
        public string GeneratePreviewCss(string enhenceColor, string mainColor, string assistColor
            , string textColor, string flowERLogo, string companyLogo)
        {
            //系统相关路径
            ConfigEntryManager configEntryMgr = new ConfigEntryManager();

            //物理路径
            string sysHomePDir = configEntryMgr.SystemPathEntry.SysHomePDir;

            // Normalised the same way as in GenerateWebCss, because the preview lands in the same
            // css folder.
            if (sysHomePDir != null && !sysHomePDir.EndsWith("/") && !sysHomePDir.EndsWith("\\"))
            {
                sysHomePDir = sysHomePDir + "/";
            }
            //新的图片路径，路径用虚拟
            string adminVirtualPath = configEntryMgr.SystemPathEntry.AdminVirtualPath;
            if (adminVirtualPath != null && !adminVirtualPath.EndsWith("/") && !adminVirtualPath.EndsWith("\\"))
            {
                adminVirtualPath = adminVirtualPath + "/";
            }
            //新的CSS的路径
            string templatePath = configEntryMgr.SystemPathEntry.SysAdminPDir + "/SystemConfig/Web_CssTemplate.css";
            string cssString = "";
            // The logo rule matches the live CSS, so the preview shows the same images that saving
            // would produce.
            if (flowERLogo == "1")
            {
                flowERLogo = "FlowER_Logo_png.png";
            }
            else
            {
                flowERLogo = "FloweER_logo_white.png";
            }
            using (StreamReader reader = new StreamReader(templatePath, true))
            {
                cssString = reader.ReadToEnd();
                reader.Close();
                cssString = cssString.Replace("$EnhenceColor$", enhenceColor).Replace("$MainColor$", mainColor).Replace("$AssistColor$", assistColor)
                    .Replace("$FontColor$", textColor).Replace("$FlowERLogo$", adminVirtualPath + "image/" + flowERLogo)
                    .Replace("$LogoPath$", adminVirtualPath + "image/" + companyLogo);
            }
            //write the CSS string to the disk
            string cssFileName = System.Guid.NewGuid().ToString() + ".css";
            // With sysHomePDir "D:/Flower/" this yields "D:/Flower/css/<guid>.css".
            string webCssPath = string.Format("{0}css/{1}", sysHomePDir, cssFileName);
            using (StreamWriter writer = new StreamWriter(webCssPath, false, System.Text.Encoding.Default))
            {
                writer.Write(cssString);
                writer.Close();
            }

            // Only the bare file name is returned; the caller must add the css folder or URL
            // prefix itself.
            return cssFileName;
        }
	}
}
