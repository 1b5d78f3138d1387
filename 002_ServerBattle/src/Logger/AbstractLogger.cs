namespace Logger
{
    /// <summary>
    /// Output of the shared log: Log sends every line to the logger set with Log.SetGlobalLogger.
    /// </summary>
    public abstract class AbstractLogger
    {
        public abstract void Write(object obj);
        public abstract void WriteLine(object obj);

        public abstract void Warn(object obj);
        public abstract void WarnLine(object obj);

        public abstract void Error(object obj);
        public abstract void ErrorLine(object obj);

        public abstract void Info(object obj);
        public abstract void Close();
    }
}
