/*
 * Holds the three on-off choices that decide which parts a preview window builds;
 * GetPreviewSetting fills them from the form's data.
 */
namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// PreviewSetting 的摘要描述。
	/// </summary>
	public class PreviewSetting
	{
		/// <summary>
		/// All flags start false, so a setting that is never filled shows nothing.
		/// </summary>
		private bool	m_ShowApproveElement = false;
		private bool	m_ShowApproveList = false;
		private bool	m_ShowFormContent = false;

		public PreviewSetting()
		{
		}

		public bool ShowApproveElement
		{
			get { return m_ShowApproveElement; }
			set { m_ShowApproveElement = value; }
		}

		public bool ShowApproveList
		{
			get { return m_ShowApproveList; }
			set { m_ShowApproveList = value; }
		}

		public bool ShowFormContent
		{
			get { return m_ShowFormContent; }
			set { m_ShowFormContent = value; }
		}
	}
}
