/*
 * Implements a button rule that passes only when none of the given employees ranks above the
 * acting employee, with levels read per form kind from EmployeeFacade.
 */
using Zallaro.Flower.ActionInterface;

namespace Zallaro.Flower.Facade.ButtonRule
{
	public class EmployeeLevelRule :IButtonRule
	{
		#region 公用方法
		#region GetRuleInfo
		/// <summary>
		/// 返回按鈕規則定義的層次，產品線，費用類別，AccountItem,Line等
		/// </summary>
		/// <returns>RuleInfo</returns>
		public Zallaro.Flower.ActionInterface.RuleInfo GetRuleInfo(string p_strFormKind,string p_strPhaseID,string p_strButtonID,string p_strRegion)
		{
			return ButtonRuleFactory.GetRuleInfo(p_strFormKind,p_strPhaseID,p_strButtonID,p_strRegion);
		}
		#endregion
		#region Check
		public bool Check(string p_strFormKind, int p_intFormNo, string p_strPhaseID,
			string p_strEmployeeID,  params object[] p_strCheckedParas)
		{
			// With no employees to compare, the check fails rather than passing vacuously.
			if ( p_strCheckedParas.Length == 0 )
			{
				return false;
			}
			//以參數1為基準
			int intLevelFirst = EmployeeFacade.GetEmployeeLevel(p_strEmployeeID, p_strFormKind);		
			// Each parameter is cast to string. For example, with the acting employee at level 3,
			// parameters at levels 3 and 5 pass, while one at level 2 fails.
			foreach(string strPara in p_strCheckedParas)
			{
				int intLevel = EmployeeFacade.GetEmployeeLevel(strPara, p_strFormKind);
				if ( intLevel < intLevelFirst )
				{
					//Level < intLevelFirst mean intLevel is higher.
					//有比intLevelFirst還高的層次,Check fail;
					return false;
				}
			}
			return true;
		}
		#endregion
		#endregion
	}
}
