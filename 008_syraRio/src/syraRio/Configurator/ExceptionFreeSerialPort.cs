/*
 * Opens the named serial port as soon as it is constructed, after SerialPortFixer.Execute runs on
 * the name, and keeps the port's BaseStream for shutdown. Disposing runs SafeDisconnect. It uses
 * reflection to stop the internal event-loop thread of that stream, then closes the stream and the
 * port, ignoring any exception from those steps.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace syraRio.Configurator
{
	[System.ComponentModel.DesignerCategory("")]
    public class ExceptionFreeSerialPort : SerialPort
    {
        private Stream m_internalStream;

        public ExceptionFreeSerialPort(string name) : base(name)
        {
            SerialPortFixer.Execute(name);
            Open();
            // BaseStream throws once the port is closed, so it is captured right after Open for
            // use during disposal.
            m_internalStream = BaseStream;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                SafeDisconnect();
        }

        private void SafeDisconnect()
        {
            // The port and stream are shut down explicitly here, so their finalizers are
            // suppressed.
            GC.SuppressFinalize(this);
            if (m_internalStream != null)
            {
                GC.SuppressFinalize(m_internalStream);
                try
                {
                    ShutdownEventLoopHandler(m_internalStream);
                    m_internalStream.Close();
                }
                catch (Exception) { }
            }

            if (IsOpen)
            {
                try
                {
                    Close();
                }
                catch (Exception) { }
            }
        }

        private static void ShutdownEventLoopHandler(Stream internalSerialStream)
        {
            FieldInfo eventRunner;
            FieldInfo eventLoopEndedSignal;
            FieldInfo waitCommEventWaitHandle;

            // The private field names are looked up on the runtime type; if any is missing, the
            // method returns and plain closing is left to the caller.
            eventRunner = internalSerialStream.GetType().GetField("eventRunner", BindingFlags.Instance | BindingFlags.NonPublic);
            if (eventRunner == null)
                return;
            var eventRunnerValue = eventRunner.GetValue(internalSerialStream);
            var t = eventRunnerValue.GetType();
            var endEventLoop = t.GetField("endEventLoop", BindingFlags.Instance | BindingFlags.NonPublic);
            eventLoopEndedSignal = t.GetField("eventLoopEndedSignal", BindingFlags.Instance | BindingFlags.NonPublic);
            waitCommEventWaitHandle = t.GetField("waitCommEventWaitHandle", BindingFlags.Instance | BindingFlags.NonPublic);

            if (endEventLoop == null || eventLoopEndedSignal == null || waitCommEventWaitHandle == null)
                return;

            WaitHandle eventLoopEndedSignalValue = (WaitHandle)eventLoopEndedSignal.GetValue(eventRunnerValue);
            ManualResetEvent waitCommEventWaitHandleValue = (ManualResetEvent)waitCommEventWaitHandle.GetValue(eventRunnerValue);

            // After the end flag is set, the wait handle is signalled again every two seconds
            // until the loop reports it has ended; a loop that ends after three seconds gets two
            // Set calls.
            endEventLoop.SetValue(eventRunnerValue, true);
            do
                waitCommEventWaitHandleValue.Set();
            while (!eventLoopEndedSignalValue.WaitOne(2000));
        }
    }
}
