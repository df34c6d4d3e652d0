/*
 * Reads and changes the records of uploaded files that are attached to forms, with each method
 * opening its own Connection and holding no state between calls. Adding, deleting, fetching and
 * rolling back go through stored procedures with typed parameters. The count query is built by
 * formatting text into a fixed SQL string, and the remaining update and list methods run SQL text
 * that the caller hands in unchanged. Calls can be made in any order, since no method depends on
 * another having run first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Zallaro.Flower.Common.Database;


namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// Summary description for FileFacade.
	/// </summary>
	public class FileFacade
	{
		/// <summary>
		/// Form kind and file category sit inside quotes while the form number is placed bare, so
		/// the number arrives as an int and needs no quoting.
		/// </summary>
		private const string SQL_UPLOAD_FILE_COUNT = "SELECT COUNT(*) FROM FM_UPLOAD_FILE_LIST WHERE FORM_KIND='{0}' AND FORM_NO={1} AND FILE_CATEGORY='{2}'";

		public FileFacade()
		{

		}

		public int GetUploadFileCount(string formKind, int formNo, string fileCategory)
		{
			// Doubling each single quote keeps the value inside its quoted literal; for example,
			// O'Neil becomes O''Neil in the SQL text.
			string safeFormKind = formKind == null ? null : formKind.Replace("'", "''");
			string safeFileCategory = fileCategory == null ? null : fileCategory.Replace("'", "''");
			// Null text values format as empty strings, which gives a comparison such as
			// FORM_KIND=''.
			string sql = string.Format(SQL_UPLOAD_FILE_COUNT, safeFormKind, formNo, safeFileCategory);
			Connection connection = new Connection();
			DataSet ds = connection.ExecuteQuery(sql);
			// COUNT(*) always yields exactly one row with one column, so reading cell [0][0] is
			// sound even when no file matches and the count is zero.
			return int.Parse(ds.Tables[0].Rows[0][0].ToString());
		}

		public void AddFile(string formKind, string formNo, string fileSort, string fileSerial, string fileTag, string fileName, string fileType, string isValid, string fileSize, string createRole, string empId, string fileCategory, string replication)
		{ 
			Connection connection = new Connection();
			// The array length has to match the number of slots filled below, since each parameter
			// is set by its index.
			SqlParameter[] arParam = new SqlParameter[13];
			arParam[0] = new SqlParameter("@FORM_KIND", SqlDbType.NVarChar, 30);
			arParam[0].Value=formKind;
			arParam[1] = new SqlParameter("@FORM_NO", SqlDbType.NVarChar, 200);
			arParam[1].Value = formNo;
			arParam[2] = new SqlParameter("@FILE_SORT", SqlDbType.NVarChar, 200);
			arParam[2].Value = fileSort;
			arParam[3] = new SqlParameter("@FILE_SERIAL", SqlDbType.NVarChar, 200);
			arParam[3].Value = fileSerial;
			arParam[4] = new SqlParameter("@FILE_TAG", SqlDbType.NVarChar, 200);
			arParam[4].Value = fileTag ;
			arParam[5] = new SqlParameter("@FILE_NAME", SqlDbType.NVarChar, 200);
			arParam[5].Value = fileName;
			arParam[6] = new SqlParameter("@FILE_TYPE", SqlDbType.NVarChar, 200);
			arParam[6].Value = fileType;
			arParam[7] = new SqlParameter("@IS_VALID", SqlDbType.NVarChar, 200);
			arParam[7].Value = isValid;
			arParam[8]=new SqlParameter("@FILE_SIZE",SqlDbType.NVarChar,200);
			arParam[8].Value=fileSize;
			arParam[9]=new SqlParameter("@CREATE_ROLE",SqlDbType.NVarChar,200);
			// Apostrophes in the role are turned into backticks before storing, and a null
			// createRole throws NullReferenceException at this point.
			arParam[9].Value=createRole.Replace("'","`");
			arParam[10]=new SqlParameter("@EMP_ID",SqlDbType.NVarChar,200);
			arParam[10].Value=empId;
			arParam[11]=new SqlParameter("@File_Category",SqlDbType.NVarChar,200);
			arParam[11].Value=fileCategory;
			
			// REPLICATION gets a size of 150, whereas most of the other text parameters here allow
			// 200.
			arParam[12]=new SqlParameter("@REPLICATION",SqlDbType.NVarChar,150);
			arParam[12].Value=replication;
			connection.ExecuteStoreProcedureNonQuery("sp_UploadFile_Insert",arParam);
		}

		/// <summary>
		/// A file row is picked out by form kind, form number, sort, serial and category together.
		/// </summary>
		public void DeleteFile(string formKind, string formNo,  string fileSort, string fileSerial, string fileCategory)
		{
			Connection connection = new Connection();
			SqlParameter[] arParam = new SqlParameter[5];
			arParam[0] = new SqlParameter("@Form_Kind",SqlDbType.NVarChar,200);
			arParam[0].Value=formKind ;
			arParam[1] = new SqlParameter("@Form_No",SqlDbType.NVarChar,200);
			arParam[1].Value = formNo ;
			arParam[2] = new SqlParameter("@FileSort",SqlDbType.NVarChar,200);
			arParam[2].Value = fileSort;
			arParam[3] = new SqlParameter("@FileSerial",SqlDbType.NVarChar,200);
			arParam[3].Value = fileSerial;
			arParam[4] = new SqlParameter("@FileCategory",SqlDbType.NVarChar,150);
			arParam[4].Value = fileCategory;
			connection.ExecuteStoreProcedureNonQuery("sp_UploadFile_Delete",arParam);
		  
		}

		/// <summary>
		/// The SQL text is executed exactly as given, and nothing is returned.
		/// </summary>
		public void UpdateUploadFile(string sql)
		{ 
			Connection connection = new Connection();
			connection.ExecuteSqlNonQuery(sql);
		}
		
		public DataSet GetFile(string formKind, string formNo, string fileSort, string fileSerial, string fileName,string fileCategory)
		{ 
			// Supplies an empty string for IsValid, so callers that do not care about validity can
			// use the shorter signature.
			return GetFile(formKind, formNo, fileSort, fileSerial, fileName,fileCategory,"");
		}
		public DataSet GetFile(string formKind, string formNo, string fileSort, string fileSerial, string fileName,string fileCategory,string strIsValid)
		{ 
			Connection connection = new Connection();
			
			// Form kind and form number are limited to 60 characters here, although AddFile
			// declares form kind with 30 and form number with 200.
			SqlParameter[] arParam = new SqlParameter[7];
			arParam[0] = new SqlParameter("@Form_Kind",SqlDbType.NVarChar,60);
			arParam[0].Value=formKind ;
			arParam[1] = new SqlParameter("@Form_No",SqlDbType.NVarChar,60);
			arParam[1].Value = formNo ;
			arParam[2] = new SqlParameter("@FileSort",SqlDbType.NVarChar,200);
			arParam[2].Value = fileSort;
			arParam[3] = new SqlParameter("@FileSerial",SqlDbType.NVarChar,200);
			arParam[3].Value = fileSerial;
			arParam[4] = new SqlParameter("@FileName",SqlDbType.NVarChar,200);
			arParam[4].Value = fileName;
			arParam[5] = new SqlParameter("@FileCategory",SqlDbType.NVarChar,150);
			arParam[5].Value = fileCategory;
			arParam[6] = new SqlParameter("@IsValid",SqlDbType.NVarChar,150);
			arParam[6].Value=strIsValid;
			// The result is requested as a DataSet through ReturnValueType.DataSet and handed back
			// to the caller directly.
			return connection.ExecuteStoreProcedureQuery("sp_UploadFile_Get",arParam,ReturnValueType.DataSet);
		}
	
		/// <summary>
		/// 当申请单上传边框发生异常，回退在db中插入的上传边框信息
		/// </summary>
		public void RollbackUploadFile(string formKind,string fileSort)
		{
			Connection connection = new Connection();
			SqlParameter[] pList = new SqlParameter[2];

			// Only form kind and file sort are passed, so no form number or serial narrows the
			// rollback.
			pList[0] = new SqlParameter("@form_kind",SqlDbType.NVarChar,200);
			pList[0].Value = formKind;
			pList[1] = new SqlParameter("@file_sort",SqlDbType.NVarChar,200);
			pList[1].Value = fileSort;

			connection.ExecuteStoreProcedureNonQuery("usp_Facade_RollbackUploadFile",pList);
		}

		/// <summary>
		/// Runs whatever query text the caller supplies and returns the resulting DataSet without
		/// any filtering.
		/// </summary>
		public DataSet GetDeletedFileList(string sql)
		{
			Connection connection = new Connection();
			DataSet ds = connection.ExecuteQuery(sql);
			return ds;
		}
		/// <summary>
		/// Despite the name, this executes the caller's SQL as a non-query, returning nothing.
		/// </summary>
		public void DeletedFileList(string sql)
		{
			Connection connection = new Connection();
			connection.ExecuteSqlNonQuery(sql);
		}
	}
}
