using Zallaro.Flower.Common.Info;


namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// FucntionNotification 的摘要描述。
	/// </summary>
	public class FunctionNotification
	{
		/// <summary>
		/// Default form kind used by the three-argument overload for system-level notices.
		/// </summary>
		private const string MAILFORMKIND = "System";
		public FunctionNotification()
		{
		}
		/// <summary>
		///FunctionMailSend:功能組件相關錯誤發送郵件
		/// </summary>
		/// <param name="p_strFunctionName">功能組件名稱</param>
		/// <param name="p_strMailSubject">郵件主題</param>
		/// <param name="p_strMailContent">郵件內容</param>
		public bool FunctionMailSend(string p_strFunctionName,string p_strMailSubject,string p_strMailContent)
		{
			return this.FunctionMailSend(p_strFunctionName,FunctionNotification.MAILFORMKIND,p_strMailSubject,p_strMailContent);
		}
		/// <summary>
		/// FunctionMailSend:功能組件相關錯誤發送郵件(為個別系統發錯誤)
		/// </summary>
		/// <param name="p_strFunctionName">功能組件名稱</param>
		/// <param name="p_strForm_Kind">表單名稱</param>
		/// <param name="p_strMailSubject">郵件主題</param>
		/// <param name="p_strMailContent">郵件內容</param>
		/// <returns></returns>
		public bool FunctionMailSend(string p_strFunctionName,string p_strForm_Kind,string p_strMailSubject,string p_strMailContent)
		{
			Zallaro.Flower.Common.Info.FunctionNotice fn = new FunctionNotice();
			return fn.FunctionMailSend(p_strFunctionName,p_strForm_Kind,p_strMailSubject,p_strMailContent);
		}
	}
}
