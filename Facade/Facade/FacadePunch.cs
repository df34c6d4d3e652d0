/*
 * Gives the stamping screens one entry point for molds, line repair plans, optimisation
 * parameters, stock figures, punch plans and material-to-auxiliary mappings. Every database-backed
 * method runs a single call on Business.BizPunch inside its own DATran. It creates the transaction
 * for the captured instance name, binds a new BizPunch and makes the call, then commits and closes
 * in finally, or rolls back and rethrows with only the message. GetPlanTypeName and GetPlanType
 * use no database and convert between plan-type codes and display names. GetStampCheckStock also
 * turns the query result into a stock number, with -1 for a missing material.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace Facade
{
	public class FacadePunch
	{
		Business.BizBaseData bizBaseData;
		/// <summary>
		/// Overwritten by each database-backed method with a BizPunch bound to that call's
		/// transaction, and used only within the method that set it.
		/// </summary>
		Business.BizPunch bizPunch;
		/// <summary>
		/// Captured from Instances.CurInstance in the constructor, so every transaction this facade
		/// creates targets the same instance.
		/// </summary>
		string strInstanceName;

		public FacadePunch()
		{
			strInstanceName = Instances.CurInstance;
		}

		#region 冲压模具换型计划
		//获取模具信息
		public DataTable GetAllMold()
		{
			DataTable dt = null;

			// Created before the try, so a failure here reaches the caller unwrapped, without
			// Rollback or Close.
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				dt = bizPunch.GetAllMold();
				// Committed even for a read, which ends the transaction before Close.
				ctran.Commit();

			}
			catch (Exception Ex)
			{
				// Rollback runs before Close in finally; an exception from Rollback itself would
				// replace the original error.
				ctran.Rollback();
				// The rethrow keeps only Ex.Message, so callers receive a plain Exception without
				// the original type or stack trace.
				throw new Exception(Ex.Message);
			}
			finally
			{
				// Runs after either Commit or Rollback, so the transaction is always closed before
				// the method leaves.
				ctran.Close();
			}

			return dt;
		}

		//获取模具换型计划
		public DataTable GetMoldRepairPlan()
		{
			DataTable dt = null;

			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				dt = bizPunch.GetMoldRepairPlan();
				ctran.Commit();

			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}

			return dt;
		}

		public int SetMoldRepairPlan(DataTable dtTable)
		{
			int result = 0;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// The whole table goes to BizPunch in one call, so all of its changes share one
				// transaction; if any part fails, Commit is skipped and the transaction is rolled
				// back.
				result = bizPunch.SetMoldRepairPlan(dtTable);

				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}
		#endregion

		#region 冲压线设备检修计划
		public DataTable GetAllLineName()
		{
			DataTable dt = null;

			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				dt = bizPunch.GetAllLineName();
				ctran.Commit();

			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}

			return dt;
		}

		//获取冲压线维修计划
		public DataTable GetLineRepairPlan()
		{
			DataTable dt = null;

			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				dt = bizPunch.GetLineRepairPlan();
				ctran.Commit();

			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return dt;
		}

		//保存冲压线检修计划
		public int SetLineRepairPlan(DataTable dtTable)
		{
			int result = 0;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.SetLineRepairPlan(dtTable);

				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}
		#endregion

		#region 冲压计划优化参数设置
		/// <summary>全部计划类型
		/// return 出错
		///  月计划
		///  周计划
		///  日计划
		///  批次计划
		///  总装三日计划
		///  冲压计划
		///  总装交付计划
		/// </summary>
		public string GetPlanTypeName(byte type)
		{
			// Index 0 is the error entry, and codes 1 to 7 map to the names in the same order that
			// GetPlanType searches, so GetPlanType(GetPlanTypeName(n)) returns n for n from 1 to
			// 7, and code 0 maps back to 0.
			string[] PlanTypeArray = new string[]{"出错",
				"月计划",
				"周计划",
				"日计划",
				"批次计划",
				"总装三日计划",
				"冲压计划",
				"总装交付计"};
			// A byte cannot be negative, so only the upper bound can trigger here: a code of 8 or
			// more, for example 200, is reset to 0 and yields the error entry instead of throwing
			// IndexOutOfRangeException.
			if (type < 0 || type >= PlanTypeArray.Length)
			{
				type = 0;
			}
			return PlanTypeArray[type];
		}

		/// <summary>计划类型
		///  月计划
		///  周计划
		///  日计划
		///  批次计划
		///  总装三日计划
		///  冲压计划
		///  总装交付计划
		/// </summary>
		public byte GetPlanType(string name)
		{
			// Same names as in GetPlanTypeName without the leading error entry, so position p here
			// corresponds to code p + 1.
			string[] PlanTypeArray = new string[]{
				"月计划",
				"周计划",
				"日计划",
				"批次计划",
				"总装三日计划",
				"冲压计划",
				"总装交付计"};
			// Codes are 1-based: i starts at 1 and is compared with element i - 1, so for "日计划"
			// the loop matches at i = 3 and returns 3.
			byte i = 1;
			while (i <= PlanTypeArray.Length)
			{
				// string.Equals is an ordinal comparison, so the name must match exactly,
				// including any trailing spaces; a null name throws NullReferenceException on the
				// first pass.
				if (name.Equals(PlanTypeArray[i - 1]))
				{
					return i;
				}
				i++;
			}
			// 0 means no match and equals the code of the error entry in GetPlanTypeName.
			return 0;
		}

		/// <summary>查询冲压生产计划优化参数</summary>
		/// <param name="name">参数名</param>
		/// <returns>返回值：优化参数DataTable</returns>
		public DataTable GetPunchOptimizationParam(String name)
		{
			DataTable dt = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				dt = bizPunch.GetPunchOptimizationParam(name);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return dt;
		}

		/// <summary>保存优化参数</summary>
		/// <param name="name">参数名</param>
		/// <param name="value">参数值</param>
		/// <returns>返回值：成功 return 1</returns>
		public int SetPunchOptimizationParam(String name, String value)
		{
			int result = 0;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.SetPunchOptimizationParam(name, value);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		/// <summary>初始化优化参数</summary>
		/// <param name="name">参数名</param>
		/// <param name="value">参数值</param>
		public int InitPunchOptimizationParam(String name, String value)
		{
			int result = 0;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// Uses the same single-transaction pattern as the setter; the difference between
				// initialising a parameter and saving one lies entirely in BizPunch.
				result = bizPunch.InitPunchOptimizationParam(name, value);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}
		#endregion

		#region 冲压物料库存状态信息界面

		public DataTable Update_Stock_ExpectStock(DateTime day)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// Whatever BizPunch does for the given day is committed before the table is
				// returned; if it fails, neither the result nor any changes from this call are
				// kept.
				result = bizPunch.Update_Stock_ExpectStock(day);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		public DataTable Get_Stock_ActualConsume(DateTime day, List<string> ListStampingCode)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// The same list object is handed to BizPunch; the facade neither copies nor checks
				// it, so the business layer decides what an empty or null list means.
				result = bizPunch.Get_Stock_ActualConsume(day, ListStampingCode);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		public DataTable Get_Stock_ActualProduction(DateTime day, List<string> ListStampingCode)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.Get_Stock_ActualProduction(day, ListStampingCode);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		public DataTable Get_Stock_ExpectProduction(DateTime day, List<string> ListStampingCode)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.Get_Stock_ExpectProduction(day, ListStampingCode);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		public DataTable Get_Stock_ExpectConsume(DateTime day, List<string> ListStampingCode)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.Get_Stock_ExpectConsume(day, ListStampingCode);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//获取某周转箱的容量，如果不存在该周转箱，则返回0
		public int Get_Cont_Capacity(string Cont_Name)
		{
			int result = 0;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// Errors are not folded into the numeric result; they surface as an exception
				// after rollback.
				result = bizPunch.Get_Cont_Capacity(Cont_Name);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		#endregion

		#region 冲压计划管理界面
		//取得料织的 OperSeq
		public DataTable getProcessSequence(string MatName)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.getProcessSequence(MatName);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//得到一个物料所需的工装信息
		public DataTable Get_PunchPlan_ToolInfo(string MatCode)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.Get_PunchPlan_ToolInfo(MatCode);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}


		//得到一个物料所需的工装信息
		public DataTable Get_PunchPlan_Get_ToolNames(string MatName)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.Get_PunchPlan_Get_ToolNames(MatName);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//得到在冲压计划中的最大的顺序号
		public DataTable Get_PunchPlan_MaxSequence()
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// The maximum comes back as a table rather than a number, and the transaction is
				// closed before returning, so the value is not reserved against later inserts.
				result = bizPunch.Get_PunchPlan_MaxSequence();
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//取得零部件详细信息
		public DataTable GetPartsDetail(DateTime day)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.GetPartsDetail(day);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}
		#endregion

		#region 冲压生产计划管理界面
		public int GetStampCheckStock(string MatCode)
		{
			// Holds -1 when the material has no stock row, otherwise the first row's Mat_Qty; it
			// is returned only if the try completes.
			int RemainStock = 0;
			DataTable dtResult = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				dtResult = bizPunch.GetStampCheckStock(MatCode);
				// A missing row gives -1 while an existing row with quantity 0 gives 0, so callers
				// can tell an unknown material from an empty stock.
				if (dtResult.Rows.Count == 0)
				{
					RemainStock = -1;
				}
				else
				{
					// Only the first row is read, even if several match. The cast unboxes, so
					// Mat_Qty must hold a boxed int: DBNull, or another numeric type such as long
					// or decimal, throws InvalidCastException. That exception is then rolled back
					// and rethrown as a plain Exception.
					RemainStock = (int)(dtResult.Rows[0])["Mat_Qty"];
				}
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return RemainStock;
		}

		//获取当前已经存入冲压计划中的物料
		public DataTable GetPunchPlanAllMatCode()
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.GetPunchPlanAllMatCode();
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//向Stock表中插入
		public int Insert_Stock_MatCode(string MatCode, DateTime day)
		{
			int result = 0;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.Insert_Stock_MatCode(MatCode, day);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//更新库存状态表
		public int Update_Stock_MatCode(string MatName, DateTime day, int ActualProduction, int ActualConsume, int ExpectProduction, int ExpectConsume, int ExpectStock)
		{
			int result = 0;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// All five quantities are forwarded in one call and committed together, so they
				// are either all applied or, on failure, all rolled back with the transaction.
				result = bizPunch.Update_Stock_MatCode(MatName, day, ActualProduction, ActualConsume, ExpectProduction, ExpectConsume, ExpectStock);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//根据生产线名称得到生产的物料
		public DataTable Get_MatName_By_Line(string LineName)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.Get_MatName_By_Line(LineName);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//获取所有物料数据
		public DataTable GetAllMatData()
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.GetAllMatData();
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//获取一个Plan的信息(某个ID)
		public DataTable Get_Plan_Get(int PlanID)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.Get_Plan_Get(PlanID);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//冲压计划中最大的ID
		public DataTable Get_Plan_MaxID()
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// Returned as a table that the caller must read the maximum from; because the
				// transaction ends here, another caller can add a plan before the value is used.
				result = bizPunch.Get_Plan_MaxID();
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		/// <summary>获取冲压计划指定月的计划</summary>
		/// <returns>返回值：计划DataTable</returns>
		public DataTable GetPunchPlan(DateTime startTime)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// A DateTime argument selects this overload and an int selects the one below; both
				// return the business layer's table unchanged.
				result = bizPunch.GetPunchPlan(startTime);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}
		/// <summary>获取指定ID的冲压计划</summary>
		/// <returns>返回值：计划DataTable</returns>
		public DataTable GetPunchPlan(int id)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.GetPunchPlan(id);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//取零件号
		public string GetMatData(string MatID)
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			string MatInfo = "";
			try
			{
				// The business layer's string is returned directly; on failure the method throws
				// rather than returning the initial value.
				MatInfo = bizPunch.GetMatData(MatID);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return MatInfo;
		}
		/// <summary>保存冲压计划</summary>
		/// <param name="dtTable">保存的冲压计划变动数据</param>
		/// <param name="PlanId">冲压计划ID</param>
		/// <param name="LineName">冲压线名称</param>
		/// <returns>返回值：1保存</returns>
		public int UpdatePunchPlan(DataTable dtTable, int PlanId, String LineName)
		{
			int result = 0;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// The changed rows, plan id and line name are saved in one transaction, so a
				// failure rolls back the whole save.
				result = bizPunch.UpdatePunchPlan(dtTable, PlanId, LineName);
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}
		#endregion

		#region 物料辅料对应

		//得到所有冲压件名称
		public DataTable GetAllMaterialName()
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.GetAllMaterialName();
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//得到物料辅料对应
		public DataTable GetMaterialCons()
		{
			DataTable result = null;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				result = bizPunch.GetMaterialCons();
				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}

		//保存物料辅料对应
		public int SetMaterialCons(DataTable dtTable)
		{
			int result = 0;
			AutoDA.DATran ctran = DATranFactory.Create(strInstanceName);
			bizPunch = new Business.BizPunch(ctran);
			try
			{
				// The mapping table is saved in one transaction and the business layer's result is
				// returned only after Commit.
				result = bizPunch.SetMaterialCons(dtTable);

				ctran.Commit();
			}
			catch (Exception Ex)
			{
				ctran.Rollback();
				throw new Exception(Ex.Message);
			}
			finally
			{
				ctran.Close();
			}
			return result;
		}
		#endregion
	}
}
