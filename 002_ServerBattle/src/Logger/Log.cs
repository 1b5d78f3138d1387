/*
 * A static front for one replaceable logger. Each call formats its arguments and passes the text
 * to the current AbstractLogger. While no logger is set, calls do nothing and nothing is
 * formatted.
 */
namespace Logger
{
    /// <summary>
    /// The shared log of the client and the local battle server. Lines go to the global logger;
    /// until one is set they are dropped.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// The single logger shared by every caller in the process.
        /// </summary>
        private static AbstractLogger m_logger = null;

        public static void SetGlobalLogger(AbstractLogger logger)
        {
            // A new logger closes the one it replaces. Setting the same logger again leaves it
            // open, and setting null closes the old one and stops all output.
            if (m_logger != null && m_logger != logger)
            {
                m_logger.Close();
            }
            m_logger = logger;
        }

        public static void Write(string format, params object[] args)
        {
            if (m_logger != null)
                m_logger.Write(Format(format, args));
        }

        public static void WriteLine(string format, params object[] args)
        {
            if (m_logger != null)
                m_logger.WriteLine(Format(format, args));
        }

        public static void Warn(string format, params object[] args)
        {
            if (m_logger != null)
                m_logger.Warn(Format(format, args));
        }

        public static void WarnLine(string format, params object[] args)
        {
            if (m_logger != null)
                m_logger.WarnLine(Format(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            if (m_logger != null)
                m_logger.Error(Format(format, args));
        }

        public static void ErrorLine(string format, params object[] args)
        {
            if (m_logger != null)
                m_logger.ErrorLine(Format(format, args));
        }

        public static void Info(string format, params object[] args)
        {
            if (m_logger != null)
                m_logger.Info(Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            // Without arguments the text is passed on unchanged. Log.Write("{x}") prints "{x}",
            // but Log.Write("{x}", 1) reaches string.Format and throws a FormatException.
            if (args == null || args.Length == 0)
                return format;
            return string.Format(format, args);
        }
    }
}
