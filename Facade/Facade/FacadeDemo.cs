/*
 * Runs two business calls through BizDemo, each on its own transaction for the instance named at
 * construction, and closes that transaction in finally. Neither method commits. SelectAuthorStr
 * rolls back on failure while GetSearchResult does not, and both rethrow a plain Exception
 * carrying only the original message.
 */
using System;
using System.Data;

using Business;

namespace Facade
{
    public class FacadeDemo
    {
        #region "ąŁÓĂ±äÁż"

        /// <summary>
        /// Copied once from Instances.CurInstance in the constructor, so changing CurInstance later
        /// does not affect this object.
        /// </summary>
        string instanceName = "";

        private BizDemo bizDemo;

        #endregion

        #region constructor FacadeDemo()
        public FacadeDemo()
        {
            this.instanceName = Facade.Instances.CurInstance;
        }
        #endregion

        public string SelectAuthorStr(string menuLevel2, string gruopID)
        {
            string authorStr = "";

            // Created outside the try block, so a failure here propagates unchanged and there is
            // no transaction to close.
            AutoDA.DATran DATran = DATranFactory.Create(this.instanceName);
            bizDemo = new BizDemo(DATran);
            try
            {
                authorStr = bizDemo.SelectAuthorStr(menuLevel2, gruopID);
                return authorStr;
            }
            catch (Exception err)
            {
                DATran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                DATran.Close();
            }
        }

        #region-- ËŃË÷˝áąű --
        /// <summary>
        /// Any failure surfaces as a plain Exception carrying only the original message. The
        /// transaction is closed either way.
        /// </summary>
        public DataTable GetSearchResult(string userId, string content)
        {
            AutoDA.DATran DATran = null;
            try
            {
                DATran = DATranFactory.Create(this.instanceName);
                bizDemo = new BizDemo(DATran);
                return bizDemo.GetSearchResult(userId, content);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                if (DATran != null)
                {
                    DATran.Close();
                }
            }
        }
        #endregion
    }

}
