// Stand-in for SerialPortFixer, outside code (not served on NuGet) that works around a Windows
// serial-driver flaw before a port is opened. This plain stand-in only lets the program's call
// resolve: it leaves the port as the system set it up.
public static class SerialPortFixer
{
    public static void Execute(string portName)
    {
    }
}
