/*
 * Builds the floating preview. It validates the request, reads the form's preview settings and
 * creates only the parts those settings enable, rendering the list and content with
 * RenderType.FloatScreen. The base class then joins the parts' HTML.
 */
namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// FloatPreviewWindow.
	/// </summary>
	public class FloatPreviewWindow : PreviewWindow
	{
		public override string GetPreviewWindowHTML(PreviewWindowInfo windowInfo)
		{
			if ( ! CheckWindowInfo(windowInfo) )
			{				
				return "";
			}

			// 取得預覽視窗的設定
			PreviewSetting setting = GetPreviewSetting(windowInfo.FormKind, windowInfo.FormApproveID);

			// ApproveElement takes no render type, so it is built identically in both window
			// subclasses.
			if ( setting.ShowApproveElement )
			{
				m_ApproveElement = new ApproveElement(windowInfo.FormApproveID, windowInfo.LogonRegion);
			}

			if ( setting.ShowApproveList )
			{
				m_ApproveList = new ApproveList(windowInfo.FormKind, windowInfo.FormNo, windowInfo.LogonRegion, windowInfo.SortType, Zallaro.Flower.Common.Util.RenderType.FloatScreen);
			}

			if ( setting.ShowFormContent )
			{
				m_FormContent = new FormContent(windowInfo.FormKind, windowInfo.FormNo, windowInfo.LogonRegion, windowInfo.SortType, Zallaro.Flower.Common.Util.RenderType.FloatScreen);
			}

			return base.GetPreviewWindowHTML (windowInfo);
		}
	}
}
