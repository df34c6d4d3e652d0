/*
 * Carries the caller's request for one preview window: which form, which approval, the region and
 * the sort order used when rendering.
 */
using Zallaro.Flower.Common.Util;

namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// PreviewWindowInfo 的摘要描述。
	/// </summary>
	public class PreviewWindowInfo
	{
		/// <summary>
		/// 表單編號
		/// </summary>
		public string FormKind
		{
			get { return m_FormKind; }
			set { m_FormKind = value; }
		}

		/// <summary>
		/// 表單流水號
		/// </summary>
		public int FormNo
		{
			get { return m_FormNo; }
			set { m_FormNo = value; }
		}

		/// <summary>
		/// 該筆簽核編號
		/// </summary>
		public string FormApproveID
		{
			get { return m_FormApproveID; }
			set { m_FormApproveID = value; }
		}

		/// <summary>
		/// 區域
		/// </summary>
		public string LogonRegion
		{
			get { return m_LogonRegion; }
			set { m_LogonRegion = value; }
		}

		/// <summary>
		/// 預覽視窗的呈現方式
		/// </summary>
		public SerialSort SortType
		{
			get { return m_SortType; }
			set { m_SortType = value; }
		}

		/// <summary>
		/// With these defaults, FormKind is empty and FormNo is 0, so CheckWindowInfo rejects the
		/// object until both are set, along with LogonRegion; FormApproveID is not checked.
		/// </summary>
		private string m_FormKind = "";
		private int    m_FormNo   = 0;
		private string m_FormApproveID = "";
		private string m_LogonRegion = "";
		/// <summary>
		/// SortType defaults to AllGridBySerial and is passed unchanged to the approve list and
		/// form content.
		/// </summary>
		private SerialSort	m_SortType = SerialSort.AllGridBySerial;
	}
}
