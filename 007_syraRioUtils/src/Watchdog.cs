/*
 * One-shot timeout that runs a callback once unless cancelled first. Arm starts the timer, and
 * arming again while active throws. The tick takes the caller-supplied lock and clears the active
 * flag before the callback runs. Arm and Cancel do not take that lock themselves.
 */
using System;
using System.Threading;

namespace syraRio.Utils
{
    public class Watchdog : IDisposable
    {
        Timer m_timer;
        bool m_isActive;
        Action m_action;
        object m_syncRoot;

        public Watchdog(Action callback, object syncRoot)
        {
            m_syncRoot = syncRoot;
            m_action = callback;
            m_timer = new Timer(watchdog_Tick);
        }

        void watchdog_Tick(object state)
        {
            lock (m_syncRoot)
            {
                // A tick that arrives after Cancel finds the flag cleared and does nothing.
                if (!m_isActive) return;
                m_isActive = false;
                m_action();
            }
        }

        public void Arm(int timeout_ms)
        {
            if (m_isActive) throw new InvalidOperationException("Rearming watchdog is not allowed.");

            m_isActive = true;
            m_timer.Change(timeout_ms, Timeout.Infinite);
        }

        public void Cancel()
        {
            if (!m_isActive) return;

            m_isActive = false;
            m_timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
