// Stand-in for the CONTEC DIO device driver class (Cdio): the keypad of the kiosk form.
// A device named N reads its input ports from the file N.dio in the folder of the CDIO_DIR
// environment variable (else the temp folder): byte i of the file is input port i.
using System;
using System.IO;

public class Cdio
{
    private const int ErrorDeviceNotFound = 10000;
    private const int ErrorPortOutOfRange = 10001;
    private string[] _devices = new string[16];

    public int Init(string deviceName, out short id)
    {
        id = (short)Array.IndexOf(_devices, null);
        _devices[id] = Path.Combine(Environment.GetEnvironmentVariable("CDIO_DIR") ?? Path.GetTempPath(), deviceName + ".dio");
        return File.Exists(_devices[id]) ? 0 : ErrorDeviceNotFound;
    }

    public int InpByte(short id, short port, out byte data)
    {
        data = 0;
        string path = _devices[id];
        if (path == null || !File.Exists(path))
            return ErrorDeviceNotFound;
        byte[] ports = File.ReadAllBytes(path);
        if (port >= ports.Length)
            return ErrorPortOutOfRange;
        data = ports[port];
        return 0;
    }

    public int GetErrorString(int errorCode, out string message)
    {
        message = errorCode == 0 ? "Normal completed" : errorCode == ErrorDeviceNotFound ? "Device not found" : errorCode == ErrorPortOutOfRange ? "Port out of range" : "Error " + errorCode;
        return 0;
    }

    public int Exit(short id)
    {
        _devices[id] = null;
        return 0;
    }
}
