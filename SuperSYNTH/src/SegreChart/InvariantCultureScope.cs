using System;
using System.Globalization;
using System.Threading;

namespace SegreChart
{
    /// <summary>
    /// While it lives, the thread writes and reads numbers with a decimal point, as files that
    /// other machines read need; disposing it brings the user's culture back, also after an
    /// exception. Example: using (new InvariantCultureScope()) using (StreamWriter w = ...) { ... }
    /// </summary>
    public sealed class InvariantCultureScope : IDisposable
    {
        private readonly CultureInfo m_oCulture = Thread.CurrentThread.CurrentCulture;

        public InvariantCultureScope()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = m_oCulture;
        }
    }
}
