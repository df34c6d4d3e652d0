// Stand-in of ServiceStack.Logging.Log4Net (no registry serves it): a logger factory that hands on to
// log4net, configured from the given file when it exists, else with log4net's console configuration.
using System;
using System.IO;
using System.Reflection;

namespace ServiceStack.Logging.Log4Net
{
    public class Log4NetFactory : ILogFactory
    {
        public Log4NetFactory(string configFile)
        {
            var repository = log4net.LogManager.GetRepository(Assembly.GetCallingAssembly());
            if (File.Exists(configFile))
            {
                log4net.Config.XmlConfigurator.Configure(repository, new FileInfo(configFile));
            }
            else if (!repository.Configured)
            {
                log4net.Config.BasicConfigurator.Configure(repository);
            }
        }

        public ILog GetLogger(Type type) => new Log4NetLogger(log4net.LogManager.GetLogger(type));

        public ILog GetLogger(string typeName) => new Log4NetLogger(log4net.LogManager.GetLogger(Assembly.GetCallingAssembly(), typeName));

        private sealed class Log4NetLogger : ILog
        {
            private readonly log4net.ILog _log;

            public Log4NetLogger(log4net.ILog log)
            {
                _log = log;
            }

            public void Info(object message) => _log.Info(message);
        }
    }
}
