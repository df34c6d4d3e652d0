/*
 * Creates a transaction wrapper for the data source registered under a given instance name, one
 * per call.
 */
using AutoDA;

namespace Facade
{
    /// <summary>
    /// µÇŔ¬ŔŕŔŕËÉŐ˘
    /// </summary>
    internal class DATranFactory
    {
        public static DATran Create(string InstanceName)
        {
            DataSourceInstance dbInstance=DataSourceInstance.Instances[InstanceName];
            DATran DATran = new DATran(dbInstance);
            return DATran;
        }
    }
}
