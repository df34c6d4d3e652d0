/*
 * Wraps calls to the business layer so that each one runs in its own unit of work. Every public
 * method opens a fresh DATran from DATranFactory for the instance name captured at construction
 * and binds a new BizBaseData to it. It then delegates exactly one call and commits if that call
 * returns, rolls back if it throws, and closes the transaction in every case. No two calls share a
 * transaction, so a caller's sequence of saves is committed step by step, not as a whole. Failures
 * inside the try leave as a new Exception that carries only the message of the original.
 */
using System;
using System.Data;
using Business;

namespace Facade
{
    /// <summary>
    /// Two fields are the only state kept between calls: the instance name and the business object
    /// built most recently. Each method depends only on that name and its own arguments, so the
    /// methods need no particular call order and each one stands alone.
    /// </summary>
    public class FacadeBaseData
    {
        /// <summary>
        /// Replaced at the start of every method with a BizBaseData tied to that call's
        /// transaction, and always assigned before it is used. A value left over from an earlier
        /// call is never used for a later one.
        /// </summary>
        private BizBaseData bizBaseData;
        /// <summary>
        /// Set once by the constructor and only read afterwards. Every DATranFactory.Create call in
        /// this class receives this same value.
        /// </summary>
        private string strInstanceName;

        /// <summary>
        /// The target instance is read from Instances.CurInstance at construction time. A facade
        /// built before that value changes keeps using the old instance for all of its calls.
        /// </summary>
        public FacadeBaseData()
        {
            strInstanceName = Instances.CurInstance;
        }

        #region 企业配置信息

        /// <summary>
        /// Hands the rows of dtConfig to BizBaseData.InsertConfig inside one transaction and
        /// returns whatever integer that call reports. Writes made through this transaction are
        /// either committed together or rolled back together.
        /// </summary>
        public int InsertConfig(DataTable dtConfig)
        {
            // Left unassigned, which the compiler accepts because the catch block always throws.
            // The return statement is therefore reached only after the business call has set the
            // value.
            int result;

            // Create and the BizBaseData constructor run before the try block. An exception from
            // either of them escapes with its original type and skips the rollback and close
            // handling below.
            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            // Rebuilt here because the business object is bound to the transaction just created.
            // Reusing an older one would tie it to a transaction that an earlier call has already
            // closed.
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertConfig(dtConfig);
                // Commit sits inside the try block, so a failure during the commit itself also
                // goes to the catch and triggers Rollback.
                da.Commit();
            }
            catch (Exception ex)
            {
                // Undoes the work done through this transaction before the error leaves the
                // method. Close in the finally block still runs afterwards.
                da.Rollback();
                // Only ex.Message is kept. Callers therefore see a plain Exception, with no
                // original type, no inner exception and no original stack, and must catch
                // Exception around any method of this class.
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Reads the configuration table through a transaction of its own. On success the
        /// transaction is committed and then closed, and only after that does the caller receive
        /// the DataTable.
        /// </summary>
        public DataTable GetConfig()
        {
            DataTable dtResult;

            // this.strInstanceName and the bare strInstanceName used by the Insert methods refer
            // to the same field and behave the same way.
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetConfig();
                // Read-only calls commit too, which keeps every method on one commit-or-rollback
                // shape. Nothing from the read stays open once the finally block has closed the
                // transaction.
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 车间 生产线数据
        /// <summary>
        /// Follows the same single-transaction insert as InsertConfig, using dtStyle. A null or
        /// empty table is passed on unchecked, so BizBaseData.InsertStyle decides what happens to
        /// it.
        /// </summary>
        public int InsertStyle(DataTable dtStyle)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertStyle(dtStyle);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Returns the DataTable produced by BizBaseData.GetStyle. An exception leads to rollback
        /// and rethrow, so this method never returns a partial result of its own.
        /// </summary>
        public DataTable GetStyle()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetStyle();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 地线信息

        /// <summary>
        /// Fetches ground line information in a new committed transaction on every call. Nothing is
        /// cached in this class, so repeated calls go back to the business layer each time.
        /// </summary>
        public DataTable GetGroundLineInfo()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetGroundLineInfo();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }

        /// <summary>
        /// Saves the whole dtGroundLineInfo table through one BizBaseData.SetGroundLineInfo call,
        /// so the transaction boundary covers every row the business layer writes with it.
        /// </summary>
        public int SetGroundLineInfo(DataTable dtGroundLineInfo)
        {
            // The starting 0 can never reach the caller, because either the business call assigns
            // rtn or the catch throws. It only satisfies definite assignment.
            int rtn = 0;
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                rtn = bizBaseData.SetGroundLineInfo(dtGroundLineInfo);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return rtn;
        }
        #endregion

        #region  车型年款车门信息
        /// <summary>
        /// Inserts dtVersion in one transaction. If GetVersion is called after this method returns,
        /// it opens a separate transaction that starts only after this one has been committed and
        /// closed.
        /// </summary>
        public int InsertVersion(DataTable dtVersion)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertVersion(dtVersion);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Returns the version table from BizBaseData.GetVersion. The transaction is closed in the
        /// finally block before the method returns the table.
        /// </summary>
        public DataTable GetVersion()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetVersion();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 天窗信息
        /// <summary>
        /// Sends dtSkylight to BizBaseData.InsertSkylight and returns its integer result. Failure
        /// rolls back this call only; earlier calls made through this facade were already
        /// committed.
        /// </summary>
        public int InsertSkylight(DataTable dtSkylight)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertSkylight(dtSkylight);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Reads skylight data in a committed transaction. A null result can only come from
        /// BizBaseData.GetSkylight itself, since this method adds no fallback value.
        /// </summary>
        public DataTable GetSkylight()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetSkylight();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 镀锌工艺

        /// <summary>
        /// Passes dtGalvanization to the business layer in one transaction. No validation happens
        /// here, so the table's columns and rows reach BizBaseData.InsertGalvanization exactly as
        /// the caller built them.
        /// </summary>
        public int InsertGalvanization(DataTable dtGalvanization)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertGalvanization(dtGalvanization);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Wraps BizBaseData.GetGalvanization in the usual commit, rollback and close sequence and
        /// hands back its DataTable unchanged.
        /// </summary>
        public DataTable GetGalvanization()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetGalvanization();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 车身颜色
        /// <summary>
        /// InsertColor and InsertInteriorColor each commit in their own transaction. Saving both
        /// means two commits, and if the second fails the first stays committed.
        /// </summary>
        public int InsertColor(DataTable dtColor)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertColor(dtColor);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Returns the table from BizBaseData.GetColor. Any exception from it is rethrown as a
        /// plain Exception carrying only the message, after rollback.
        /// </summary>
        public DataTable GetColor()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetColor();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 内饰颜色
        /// <summary>
        /// Inserts dtInteriorColor through BizBaseData.InsertInteriorColor in a new transaction,
        /// independent of any InsertColor call made before or after it.
        /// </summary>
        public int InsertInteriorColor(DataTable dtInteriorColor)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertInteriorColor(dtInteriorColor);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Reads interior colour data through BizBaseData.GetInteriorColor. The transaction is
        /// committed, then closed, before the caller gets the table.
        /// </summary>
        public DataTable GetInteriorColor()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetInteriorColor();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 方向盘信息

        /// <summary>
        /// Hands dtRudder to BizBaseData.InsertRudder and returns its integer. Whatever that
        /// integer means is decided by the business layer and is passed through here unchanged.
        /// </summary>
        public int InsertRudder(DataTable dtRudder)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertRudder(dtRudder);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Returns the DataTable from BizBaseData.GetRudder, read inside its own committed
        /// transaction.
        /// </summary>
        public DataTable GetRudder()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetRudder();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 发动机
        /// <summary>
        /// Inserts dtEngine in one transaction. A null table is not rejected here and reaches
        /// BizBaseData.InsertEngine as given.
        /// </summary>
        public int InsertEngine(DataTable dtEngine)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertEngine(dtEngine);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Reads engine data through a fresh transaction and business object. The field bizBaseData
        /// is left pointing at an object whose transaction is already closed when the method
        /// returns.
        /// </summary>
        public DataTable GetEngine()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetEngine();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 驱动形式
        /// <summary>
        /// Forwards dtDriver to BizBaseData.InsertDriver inside one commit-or-rollback unit and
        /// returns the integer it reports.
        /// </summary>
        public int InsertDriver(DataTable dtDriver)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertDriver(dtDriver);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Returns the table from BizBaseData.GetDriver. The method adds no filtering or sorting of
        /// its own.
        /// </summary>
        public DataTable GetDriver()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetDriver();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 订单类型
        /// <summary>
        /// Inserts dtOrderType in its own transaction. Any exception rolls back this insert alone
        /// and surfaces with only its message.
        /// </summary>
        public int InsertOrderType(DataTable dtOrderType)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertOrderType(dtOrderType);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Reads order types through BizBaseData.GetOrderType in a transaction that is committed on
        /// success and closed in every case.
        /// </summary>
        public DataTable GetOrderType()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetOrderType();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 车型配置分类
        /// <summary>
        /// Sends dtVehicleCategoryTree to the business layer in one transaction, so all writes it
        /// makes through that transaction commit or roll back as one.
        /// </summary>
        public int InsertVehicleCategoryTree(DataTable dtVehicleCategoryTree)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertVehicleCategoryTree(dtVehicleCategoryTree);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// The result is a single DataTable, so any tree structure is carried only in its rows and
        /// columns. This method builds no hierarchy from it.
        /// </summary>
        public DataTable GetVehicleCategoryTree()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetVehicleCategoryTree();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 配置关系对应表
        /// <summary>
        /// Inserts dtConfigRelation through BizBaseData.InsertConfigRelation. If the caller inserts
        /// the related configuration with InsertConfig, that happens in a separate transaction.
        /// </summary>
        public int InsertConfigRelation(DataTable dtConfigRelation)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertConfigRelation(dtConfigRelation);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Returns the relation table from BizBaseData.GetConfigRelation, read in its own committed
        /// transaction.
        /// </summary>
        public DataTable GetConfigRelation()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetConfigRelation();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 辅助信息关系对应表
        /// <summary>
        /// Forwards dtAssist to BizBaseData.InsertAssistInfoRelation in one transaction and returns
        /// its integer. A null table passes through unchecked.
        /// </summary>
        public int InsertAssistInfoRelation(DataTable dtAssist)
        {
            int result;

            AutoDA.DATran da = DATranFactory.Create(strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                result = bizBaseData.InsertAssistInfoRelation(dtAssist);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return result;
        }
        /// <summary>
        /// Reads the assist info relation table. As with the other readers here, a failure is
        /// rethrown after rollback rather than turned into an empty table.
        /// </summary>
        public DataTable GetAssistInfoRelation()
        {
            DataTable dtResult;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dtResult = bizBaseData.GetAssistInfoRelation();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dtResult;
        }
        #endregion

        #region 通用生产_产能定义
        /// <summary>
        /// Returns factory cell data from BizBaseData.GetFactoryCells. The transaction opened for
        /// the read is committed and closed before the table is returned.
        /// </summary>
        public DataTable GetFactoryCells()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetFactoryCells();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Saves the whole dtFactoryCell table in one call. The starting value 0 of iResult is
        /// never returned, because the catch always throws.
        /// </summary>
        public int SetFactoryCells(DataTable dtFactoryCell)
        {
            int iResult = 0;
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetFactoryCells(dtFactoryCell);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }

        /// <summary>
        /// Passes the shop code and both capacities through unchanged, with no range check here, so
        /// 0, negative values or a null code reach the business layer as given. For example,
        /// UpdateFactoryCell("A", 480, 240) calls bizBaseData.UpdateFactoryCell("A", 480, 240) in
        /// one transaction and returns its integer.
        /// </summary>
        public int UpdateFactoryCell(string strShopCode, int nDayCapacity, int nShiftCapacity)
        {
            int iResult = 0;
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.UpdateFactoryCell(strShopCode, nDayCapacity, nShiftCapacity);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }

        #endregion

        #region 通用工艺_生产线_产能定义
        /// <summary>
        /// Reads production line data through BizBaseData.GetFactoryLines. It is independent of
        /// GetFactoryCells, and each read uses its own transaction.
        /// </summary>
        public DataTable GetFactoryLines()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetFactoryLines();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Writes dtFactoryLine in one transaction. This class does not combine it with
        /// SetFactoryCells, so saving both commits twice.
        /// </summary>
        public int SetFactoryLines(DataTable dtFactoryLine)
        {
            int iResult = 0;
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetFactoryLines(dtFactoryLine);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }
        #endregion

        #region 车型产能定义

        /// <summary>
        /// Returns model capacity data from the business layer, inside a transaction that is
        /// committed even though it only reads.
        /// </summary>
        public DataTable GetModelCapacity()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetModelCapacity();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;

        }
        /// <summary>
        /// Forwards dtModelCapacity to BizBaseData.SetModelCapacity. A failure rolls back only this
        /// call's writes and rethrows with the message alone.
        /// </summary>
        public int SetModelCapacity(DataTable dtModelCapacity)
        {
            int iResult = 0;
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetModelCapacity(dtModelCapacity);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;

        }

        #endregion

        #region 车身工作时间

        /// <summary>
        /// Forwards curDay, time of day included, to BizBaseData.GetWieldLineWorkTime_C. Any
        /// trimming to a calendar day is left to the business layer.
        /// </summary>
        public DataTable GetWieldLineWorkTime_C(DateTime curDay)
        {
            //结果集
            DataTable dt = null;

            // Opened only after dt has been preset to null. A null return can still occur, but
            // only if BizBaseData.GetWieldLineWorkTime_C returns one.
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetWieldLineWorkTime_C(curDay);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }
        /// <summary>
        /// Takes no date, unlike GetWieldLineWorkTime_C, and returns what
        /// BizBaseData.GetWieldLineDefWorkTime_C produces in a committed transaction.
        /// </summary>
        public DataTable GetWieldLineDefWorkTime_C()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetWieldLineDefWorkTime_C();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;

        }
        /// <summary>
        /// This overload passes ProductDate along with the table. Which rows the date selects is up
        /// to the matching BizBaseData overload.
        /// </summary>
        public int SetWieldLineDefWorkTime_C(DataTable dtTable, DateTime ProductDate)
        {
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetWieldLineDefWorkTime_C(dtTable, ProductDate);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }

        /// <summary>
        /// This overload sends only the table, so it reaches the BizBaseData overload without a
        /// date. Both overloads use the same open, commit, rollback and close steps.
        /// </summary>
        public int SetWieldLineDefWorkTime_C(DataTable dtTable)
        {
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetWieldLineDefWorkTime_C(dtTable);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }

        #endregion

        #region 地线定义
        /// <summary>
        /// The result comes back as a DataTable rather than a number, so the caller must read the
        /// value from its rows. The read runs in its own committed transaction.
        /// </summary>
        public DataTable GetWieldLineWorkTime_MAX_ID()
        {
            DataTable dt = null;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetWieldLineWorkTime_MAX_ID();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Calls BizBaseData.GetGroundLine, not GetGroundLineInfo, so its table can differ from the
        /// one GetGroundLineInfo returns.
        /// </summary>
        public DataTable GetGroundLine()
        {
            DataTable dt = null;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetGroundLine();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Both bounds go through as given. Nothing here checks that BeginTime comes before
        /// EndTime, so a reversed pair reaches BizBaseData.GetWieldLineWorkTime unchanged.
        /// </summary>
        public DataTable GetWieldLineWorkTime(DateTime BeginTime, DateTime EndTime)
        {
            DataTable dt = null;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetWieldLineWorkTime(BeginTime, EndTime);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        #endregion

        #region 冲压生产线零件配产顺序
        /// <summary>
        /// Returns the table from BizBaseData.GetStampingPartsSeqence. The method name is spelled
        /// the same way on both layers.
        /// </summary>
        public DataTable GetStampingPartsSeqence()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetStampingPartsSeqence();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Reads stamping codes through a fresh transaction. No result is cached, so each call goes
        /// back to the business layer.
        /// </summary>
        public DataTable GetStampingCode()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetStampingCode();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Returns line information from BizBaseData.GetLineInfo, using the usual commit-on-success
        /// and rollback-on-failure steps.
        /// </summary>
        public DataTable GetLineInfo()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetLineInfo();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// p is forwarded untouched to BizBaseData.GetLineCode, null included. Any filtering by it
        /// happens in the business layer.
        /// </summary>
        public DataTable GetLineCode(string p)
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetLineCode(p);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Saves dtTable through BizBaseData.SetStampingPartsSeqence in one transaction and returns
        /// its integer.
        /// </summary>
        public int SetStampingPartsSeqence(DataTable dtTable)
        {
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetStampingPartsSeqence(dtTable);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }
        #endregion

        #region 出厂冲压件对应表
        /// <summary>
        /// Reads the mapping returned by BizBaseData.GetMatchManufacture inside its own committed
        /// transaction.
        /// </summary>
        public DataTable GetMatchManufacture()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetMatchManufacture();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Writes dtTable through BizBaseData.SetMatchManufacture. An exception rolls back the
        /// writes and leaves as a plain Exception with only the message.
        /// </summary>
        public int SetMatchManufacture(DataTable dtTable)
        {
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetMatchManufacture(dtTable);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }

        #endregion

        #region 冲压工作时间段说明       
        /// <summary>
        /// Returns the table from BizBaseData.GetTimeSpanDescrip. Reads and writes for this data
        /// use separate transactions.
        /// </summary>
        public DataTable GetTimeSpanDescrip()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetTimeSpanDescrip();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Forwards dtTable to BizBaseData.SetTimeSpanDescrip and returns its integer once the
        /// commit has succeeded.
        /// </summary>
        public int SetTimeSpanDescrip(DataTable dtTable)
        {
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetTimeSpanDescrip(dtTable);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }
        #endregion

        #region 冲压生产动态信息   
        /// <summary>
        /// Reads the current dynamic info table. Each call returns the data as the business layer
        /// sees it inside a new transaction.
        /// </summary>
        public DataTable GetStampingDynamicInfo()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetStampingDynamicInfo();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Saves dtTable through BizBaseData.SetStampingDynamicInfo in one commit-or-rollback unit.
        /// </summary>
        public int SetStampingDynamicInfo(DataTable dtTable)
        {
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetStampingDynamicInfo(dtTable);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }
        #endregion

        #region 冲压生产线一模两冲
        /// <summary>
        /// Returns the table from BizBaseData.GetOneMoldTwoStamping with no changes made here.
        /// </summary>
        public DataTable GetOneMoldTwoStamping()
        {
            DataTable dt;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetOneMoldTwoStamping();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Writes dtTable via BizBaseData.SetOneMoldTwoStamping. A null or empty table is not
        /// intercepted in this method.
        /// </summary>
        public int SetOneMoldTwoStamping(DataTable dtTable)
        {
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetOneMoldTwoStamping(dtTable);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }
        #endregion

        #region 冲压  日历缺省         
        /// <summary>
        /// 获取冲压缺省日历
        /// </summary>
        /// <returns></returns>
        public DataTable GetPunchDefCalender()
        {
            //结果集
            DataTable dt = null;

            // Both the Calender and Calendar spellings occur in this class. This method calls
            // BizBaseData.GetPunchDefCalender inside its own transaction.
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetPunchDefCalender();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;

        }
        /// <summary>
        /// 设置冲压缺省情况下产线日历
        /// </summary>
        /// <param name="dtTable"></param>
        /// <returns></returns>
        public int SetPunchDefCalender(DataTable dtTable)
        {
            // Saves the default calendar table in one transaction. It is separate from
            // SetPunchCalender, which also takes a ProductDate.
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetPunchDefCalender(dtTable);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }
        #endregion

        #region 冲压产线工作状态

        /// <summary>
        /// 获取所有班次
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllShiftCode()
        {
            //结果集
            DataTable dt = null;

            // Reads every shift code through BizBaseData.GetAllShiftCode. The transaction is
            // committed and closed before the table is returned.
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetAllShiftCode();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;

        }

        /// <summary>
        /// 获取冲压产线产能日历
        /// </summary>
        /// <param name="curDay"></param>
        /// <returns></returns>
        public DataTable GetPunchProductCalendar(DateTime curDay)
        {
            //结果集
            DataTable dt = null;

            // Forwards curDay exactly as given. Which day or range the calendar covers is decided
            // by BizBaseData.GetPunchProductCalendar.
            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetPunchProductCalendar(curDay);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;

        }

        /// <summary>
        /// Returns all lines from BizBaseData.GetAllPunchLines, read in a committed transaction of
        /// its own.
        /// </summary>
        public DataTable GetAllPunchLines()
        {
            //结果集
            DataTable dt = null;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetAllPunchLines();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }
        /// <summary>
        /// Like GetWieldLineWorkTime_MAX_ID, this returns a DataTable whose rows carry the value,
        /// read in a transaction separate from any later write.
        /// </summary>
        public DataTable GetPunchProductCalendar_MAX_ID()
        {
            //结果集
            DataTable dt = null;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetPunchProductCalendar_MAX_ID();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// Reads from BizBaseData.GetPunchProductDefCalendar_MAX_ID, which is separate from the
        /// non-default calendar's GetPunchProductCalendar_MAX_ID, and returns its DataTable.
        /// </summary>
        public DataTable GetPunchProductDefCalendar_MAX_ID()
        {
            //结果集
            DataTable dt = null;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetPunchProductDefCalendar_MAX_ID();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }

        /// <summary>
        /// 设置冲压日历内容
        /// </summary>
        /// <param name="dtTable"></param>
        /// <returns></returns>
        public int SetPunchCalender(DataTable dtTable, DateTime ProductDate)
        {
            // Passes both dtTable and ProductDate to BizBaseData.SetPunchCalender in one
            // transaction. The date is not checked or adjusted here.
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetPunchCalender(dtTable, ProductDate);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;

        }

        #endregion

        #region 冲压产线工作能力
        /// <summary>
        /// Returns the table from BizBaseData.GetPunchWork. On failure the method throws after
        /// rollback rather than returning the preset null.
        /// </summary>
        public DataTable GetPunchWork()
        {
            //结果集
            DataTable dt = null;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetPunchWork();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }
        /// <summary>
        /// Writes dtTable through BizBaseData.SetPunchWork and returns the integer it reports, but
        /// only after a successful commit.
        /// </summary>
        public int SetPunchWork(DataTable dtTable)
        {
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetPunchWork(dtTable);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }

        #endregion

        #region 冲压模具信息
        /// <summary>
        /// Reads the table from BizBaseData.GetPunchInfo in a transaction that is committed and
        /// then closed before the method returns.
        /// </summary>
        public DataTable GetPunchInfo()
        {
            //结果集
            DataTable dt = null;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                dt = bizBaseData.GetPunchInfo();
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return dt;
        }
        /// <summary>
        /// Forwards dtTable to BizBaseData.SetPunchInfor, which has the same name on both layers,
        /// and returns its integer after the commit.
        /// </summary>
        public int SetPunchInfor(DataTable dtTable)
        {
            int iResult = 0;

            AutoDA.DATran da = DATranFactory.Create(this.strInstanceName);
            this.bizBaseData = new BizBaseData(da);
            //结果集
            try
            {
                iResult = bizBaseData.SetPunchInfor(dtTable);
                da.Commit();
            }
            catch (Exception ex)
            {
                da.Rollback();
                throw new Exception(ex.Message);
            }
            finally { da.Close(); }
            //实行操作
            return iResult;
        }
        #endregion

    }
}
