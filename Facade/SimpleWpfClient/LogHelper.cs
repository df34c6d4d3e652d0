/*
 * Sets up log4net output for a client session. Static helpers adjust loggers and appenders by
 * name. Log4NetSessionLog writes one session's sent and received messages to its own file, and
 * SessionLog wraps it with both kinds of output turned on. The session's file appender is attached
 * through the helpers, which resolve the logger by name through LogManager, while the ILogger used
 * for writing comes from the repository found or created in the constructor.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using Ixdalin.Security.Sdk.Interfaces;
using log4net.Repository;

namespace SimpleWpfClient
{
    public static class Log4NetHelpers
    {
        public static void SetLevel(string loggerName, string levelName)
        {
            // The cast to the hierarchy Logger is needed because the ILog wrapper exposes neither
            // a settable level nor appenders. The level name is resolved through the hierarchy's
            // LevelMap.
            var logger = (log4net.Repository.Hierarchy.Logger)LogManager.GetLogger(loggerName).Logger;
            logger.Level = logger.Hierarchy.LevelMap[levelName];
        }

        public static void AddAppender(string loggerName, IAppender appender)
        {
            var logger = (log4net.Repository.Hierarchy.Logger)LogManager.GetLogger(loggerName).Logger;
            logger.AddAppender(appender);
        }

        public static IAppender FindAppender(string appenderName)
        {
            // Searches only the default repository and returns null when no appender has that
            // name.
            return (from appender in LogManager.GetRepository().GetAppenders() where appender.Name == appenderName select appender).FirstOrDefault();
        }

        /// <summary>
        /// Creates a new File appender with the provided name.
        /// </summary>
        /// <param name="name">The name of the new appender.</param>
        /// <param name="fileName">The complete path and file name of the log file.</param>
        /// <returns>The created file appender</returns>
        public static IAppender CreateFileAppender(string name, string fileName)
        {
            var appender = new FileAppender
            { Name = name, File = fileName, AppendToFile = true };

            // log4net applies layout and appender settings only when ActivateOptions is called.
            // The layout is therefore activated before it is assigned, and the appender only after
            // all its properties are set. The pattern writes the date, thread, level padded to
            // five characters, logger, context and message.
            var layout = new PatternLayout { ConversionPattern = "%d [%t] %-5p %c [%x] - %m%n" };
            layout.ActivateOptions();
            appender.Layout = layout;
            appender.ActivateOptions();
            return appender;
        }
    }

    public class Log4NetSessionLog : ISessionLog
    {
        // This is the private log instance.  Use this to make logging each message easier.
        private readonly string _loggerName;

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public Log4NetSessionLog(string logFileName)
        {
            // The prefix plus the file name gives each session its own logger, so one session's
            // entries do not go to another session's file.
            _loggerName = "SessionLog" + logFileName;

            LogFilePath = @"C:\Logs\Ixdalin\CppWrapper\" + logFileName + "_Session.log";
            Log.Info("Logging to " + LogFilePath);

            Clear();

            ILoggerRepository repository = null;

            // If no exception then the repository already exists
            try
            {
                // GetRepository may throw LogException. In that case a repository named after the
                // executing assembly's full name is created below.
                repository = LogManager.GetRepository();
            }

            // If an exception occurs then we need to create a new repository
            catch (LogException)
            {

            }

            if (repository == null)
            {
                // Log file does not have a unique repository so create one
                repository = LogManager.CreateRepository(Assembly.GetExecutingAssembly().FullName);
            }

            // With AppendToFile false, each new instance truncates its file. MinimalLock holds the
            // file only during each write. The layout contains just the logger name and message,
            // which is why LogSend and LogReply put the timestamp into the message text.
            var fileAppender = new FileAppender
            {
                Layout = new PatternLayout("[%logger] %m%n"),
                File = LogFilePath,
                AppendToFile = false,
                LockingModel = new FileAppender.MinimalLock()
            };
            fileAppender.ActivateOptions();
            Log4NetHelpers.AddAppender(_loggerName, fileAppender);

            Logger = repository.GetLogger(_loggerName);
            // A level of DEBUG lets the Info entries written below pass this logger's level check.
            Log4NetHelpers.SetLevel(_loggerName, "DEBUG");
        }

        public ILogger Logger { get; private set; }

        public string LogFilePath { get; set; }

        public void LogSend(string unencodedCommand, string description)
        {
            // Both flags default to false, so an instance writes nothing until the caller sets
            // them. SessionLog sets both to true.
            if (ShowDescriptions)
            {
                Logger.Log(new LoggingEvent(new LoggingEventData
                {
                    Level = Level.Info,
                    LoggerName = _loggerName,
                    Message = $"{DateTime.Now:yy-MM-dd HH:mm:ss,fff} {description}"
                }));
            }
            // The command is written as passed, prefixed with "XMIT Clear", while replies are
            // prefixed with "RECV Clear".
            if (ShowDecodedMessages)
            {
                Logger.Log(new LoggingEvent(new LoggingEventData
                {
                    Level = Level.Info,
                    LoggerName = _loggerName,
                    Message = $"XMIT Clear {unencodedCommand}"
                }));

            }
        }

        public void LogReply(string decodedReply, string description)
        {
            if (ShowDescriptions)
            {
                Logger.Log(new LoggingEvent(new LoggingEventData
                {
                    Level = Level.Info,
                    LoggerName = _loggerName,
                    Message = $"{DateTime.Now:yy-MM-dd HH:mm:ss,fff} {description}"
                }));
            }
            if (ShowDecodedMessages)
            {
                Logger.Log(new LoggingEvent(new LoggingEventData
                {
                    Level = Level.Info,
                    LoggerName = _loggerName,
                    Message = $"RECV Clear {decodedReply}"
                }));
            }
        }

        public void Clear()
        {
        }

        public int SessionId { get; set; }

        public bool ShowDescriptions { get; set; }

        public bool ShowDecodedMessages { get; set; }
    }

    /// <summary>
    /// Creates a Log4NetSessionLog with descriptions and decoded messages both enabled, and
    /// forwards every send and reply to it.
    /// </summary>
    public class SessionLog : ISessionLog
    {
        // This is the private log instance.  Use this to make logging each message easier.
        private readonly Log4NetSessionLog _sessionLog;

        public SessionLog(string loggerName)
        {
            _sessionLog = new Log4NetSessionLog(loggerName)
            {
                ShowDecodedMessages = true,
                ShowDescriptions = true
            };
            // The path is copied once. Changing this LogFilePath later does not move the wrapped
            // writer's file.
            LogFilePath = _sessionLog.LogFilePath;
        }

        public string LogFilePath { get; set; }

        public void LogSend(string command, string description)
        {
            _sessionLog.LogSend(command, description);
        }

        public void LogReply(string reply, string description)
        {
            _sessionLog.LogReply(reply, description);
        }

        public void Clear()
        {
        }

        public int SessionId { get; set; }
    }
}
