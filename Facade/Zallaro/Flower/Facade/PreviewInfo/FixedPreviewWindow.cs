/*
 * Builds the fixed-screen preview. It validates the request, reads the form's preview settings and
 * creates only the parts those settings enable, rendering the list and content with
 * RenderType.FixedScreen. The base class then joins the parts' HTML.
 */
namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// FixedPreviewWindow.
	/// </summary>
	public class FixedPreviewWindow : PreviewWindow
	{
		public override string GetPreviewWindowHTML(PreviewWindowInfo windowInfo)
		{
			// An invalid request yields an empty string; CheckWindowInfo has already logged the
			// reason.
			if ( ! CheckWindowInfo(windowInfo) )
			{				
				return "";
			}

			// 取得預覽視窗的設定
			PreviewSetting setting = GetPreviewSetting(windowInfo.FormKind, windowInfo.FormApproveID);

			if ( setting.ShowApproveElement )
			{
				m_ApproveElement = new ApproveElement(windowInfo.FormApproveID, windowInfo.LogonRegion);
			}

			if ( setting.ShowApproveList )
			{
				m_ApproveList = new ApproveList(windowInfo.FormKind, windowInfo.FormNo, windowInfo.LogonRegion, windowInfo.SortType, Zallaro.Flower.Common.Util.RenderType.FixedScreen);
			}

			if ( setting.ShowFormContent )
			{
				m_FormContent = new FormContent(windowInfo.FormKind, windowInfo.FormNo, windowInfo.LogonRegion, windowInfo.SortType, Zallaro.Flower.Common.Util.RenderType.FixedScreen);
			}

			return base.GetPreviewWindowHTML (windowInfo);
		}

	}
}
