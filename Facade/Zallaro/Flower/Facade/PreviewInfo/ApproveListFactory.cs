/*
 * Chooses which approval list class renders a form. The type name "AddApprover", in any letter
 * case, gives the session-backed AddApproverApproveList, and every other name gives the
 * database-backed ApproveList. Both are built from the values given to the constructor.
 */
using System;
using Zallaro.Flower.Common.Util;
using Zallaro.Flower.ActionInterface;

namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// ApproveListFactory 的摘要描述。
	/// </summary>
	public class ApproveListFactory
	{

		protected string m_FormKind					=	"";
		protected int m_FormNo						=	0;
		protected string m_LogonRegion				=	"";

		protected Zallaro.Flower.Common.Util.SerialSort m_SortType = Common.Util.SerialSort.ASC ;
		protected Zallaro.Flower.Common.Util.RenderType m_RepresentType = Common.Util.RenderType.PreView;


		public ApproveListFactory(string formKind , int formNo , string logonRegion, SerialSort sortType , RenderType representType)
		{
			m_FormKind = formKind;
			m_FormNo = formNo;
			m_LogonRegion = logonRegion;
			m_SortType = sortType;
			m_RepresentType = representType;
		}

		public ApproveList Factory(string approveListType)
		{
			// ToUpper is called on the argument, so a null type name throws
			// NullReferenceException.
			switch( approveListType.ToUpper() )
			{

				case "ADDAPPROVER":
					return new AddApproverApproveList(m_FormKind, m_FormNo, m_LogonRegion, m_SortType  , m_RepresentType );
				default:
					return new ApproveList(m_FormKind, m_FormNo, m_LogonRegion, m_SortType  , m_RepresentType );
			}
		}
	
	}
}
