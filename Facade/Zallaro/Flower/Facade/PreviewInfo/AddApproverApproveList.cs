using System;
using System.Web;
using System.Data;
using Zallaro.Flower.Common.Util;

namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// AddApproverApproveList 的摘要描述。
	/// </summary>
	public class AddApproverApproveList :ApproveList
	{

		public AddApproverApproveList( string formKind , int formNo , string logonRegion, SerialSort sortType , RenderType representType)
		{
			m_FormKind = formKind;
			m_FormNo = formNo;
			m_LogonRegion = logonRegion;
			m_SortType = sortType;
			m_RepresentType = representType;
		}


		/// <summary>
		/// The DataSet is read from session under "AddApprover" + form kind + form number, for
		/// example "AddApprover" + "LV" + 12 gives "AddApproverLV12". When that key was never
		/// stored, null is returned and the list is empty. The sortType argument is ignored; the
		/// order is fixed.
		/// </summary>
		public override DataSet GetApproveList(string formKind, int formNo, SerialSort sortType)
		{
			string sessionKey = "AddApprover" + formKind + formNo;
			DataSet dsApprove = HttpContext.Current.Session[sessionKey] as DataSet;
			if (dsApprove == null)
			{
				return null;
			}

			foreach(DataRow row in dsApprove.Tables[0].Rows)
			{
				if (row["END_DATE"] == null || row["END_DATE"].ToString() == "")
				{
					// Unfinished steps get DateTime.MaxValue so they sort after the dated steps
					// within the same serial. Setting it writes into the session copy itself.
					row["END_DATE"] = DateTime.MaxValue;
				}
				
			}

			DataRow[] rows = dsApprove.Tables[0].Select("1=1","APP_SERIAL ASC, END_DATE  ASC, APP_EMP_ID ASC");

			DataSet dsApproveNew = dsApprove.Clone();
			foreach(DataRow row in rows)
			{
				dsApproveNew.Tables[0].ImportRow(row);
			}
			// The session copy is disposed after its rows are copied, but the session entry still
			// holds it.
			dsApprove.Dispose();
			return dsApproveNew;


		}

	}
}
