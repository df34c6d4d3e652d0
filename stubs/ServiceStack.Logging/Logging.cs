// Stand-in of ServiceStack.Logging (no registry serves it): the logger interfaces and LogManager the
// facade calls. Until a factory is set, loggers write nowhere.
using System;

namespace ServiceStack.Logging
{
    public interface ILog
    {
        void Info(object message);
    }

    public interface ILogFactory
    {
        ILog GetLogger(Type type);

        ILog GetLogger(string typeName);
    }

    public static class LogManager
    {
        private static ILogFactory _logFactory;

        public static ILogFactory LogFactory
        {
            get => _logFactory ?? (_logFactory = new NullLogFactory());
            set => _logFactory = value;
        }

        public static ILog GetLogger(Type type) => LogFactory.GetLogger(type);

        public static ILog GetLogger(string typeName) => LogFactory.GetLogger(typeName);

        private sealed class NullLogFactory : ILogFactory, ILog
        {
            public ILog GetLogger(Type type) => this;

            public ILog GetLogger(string typeName) => this;

            public void Info(object message)
            {
            }
        }
    }
}
