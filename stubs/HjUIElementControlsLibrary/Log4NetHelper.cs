// Stand-in for the maker's HjUIElementControlsLibrary (not published): the logging members the
// program calls, handed on to the log4net package. Messages go to log.txt in the working folder.
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace HjUIElementControlsLibrary
{
    public static class Log4NetHelper
    {
        public static readonly ILog Logger = CreateLogger();

        private static ILog CreateLogger()
        {
            FileAppender appender = new FileAppender()
            {
                File = "log.txt",
                AppendToFile = true,
                Layout = new PatternLayout("%date %-5level %message%newline")
            };
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Log4NetHelper).Assembly), appender);
            return LogManager.GetLogger(typeof(Log4NetHelper));
        }

        public static void SetMsgLog(string msg)
        {
            Logger.Error(msg);
        }
    }
}
