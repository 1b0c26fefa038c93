// Stand-in for the drive and the host's Modbus service tools that reach it, and for the host's
// configuration tools: a plain drive that keeps what it is sent, written from how the
// multi-configuration function calls the tools.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ATV71Dtm.Drive.DeviceServices.Common.Modbus.Tools;
using ATV71Dtm.Drive.DeviceServices.Common.Tools.ConfigurationTools;
using DD.SysDev.Architecture;
using DD.SysDev.Device;
using ParametersManager.Architecture;
using ParametersManager.Valorizations.Parameters;
using Ps2ParametersManager;

namespace DD.SysDev.Device
{
  /// <summary>A drive on the Modbus line: it keeps its lock, the values written to it, the UMAS
  /// files downloaded to it and what it saved in EEPROM; it refuses a connect or lock when told to.</summary>
  public class ModbusDrive
  {
    public bool RefuseConnection { get; set; }
    public bool RefuseLock { get; set; }
    public bool Connected { get; private set; }
    public LockStates? Lock { get; private set; }
    public readonly Dictionary<string, ushort> Values = new Dictionary<string, ushort>();
    public readonly List<string> DownloadedUmasFiles = new List<string>();
    public Dictionary<string, ushort> Eeprom { get; private set; }

    public bool Connect()
    {
      Connected = !RefuseConnection;
      return Connected;
    }

    public void Disconnect()
    {
      Connected = false;
    }

    public bool TakeLock(LockStates role)
    {
      if (!Connected || RefuseLock)
        return false;
      Lock = role;
      return true;
    }

    public void ReleaseLock()
    {
      Lock = null;
    }

    public bool Write(string parameterId, ushort value)
    {
      if (Lock == null)
        return false;
      Values[parameterId] = value;
      return true;
    }

    public bool Download(string umasFile)
    {
      if (Lock == null)
        return false;
      DownloadedUmasFiles.Add(umasFile);
      return true;
    }

    public bool SaveInEeprom()
    {
      if (Lock == null)
        return false;
      Eeprom = new Dictionary<string, ushort>(Values);
      return true;
    }
  }
}

namespace ATV71Dtm.Drive.DeviceServices.Common.Tools.ConfigurationTools
{
  public enum ConfigurationId
  {
    Configuration1,
    Configuration2,
    Configuration3
  }
}

namespace ATV71Dtm.Drive.DeviceServices.Common.Modbus.Tools
{
  public enum LockStates
  {
    ROLE_EXPERT
  }

  public abstract class ServiceToolsModbus
  {
    private readonly IDeviceBrick m_DeviceBrick;

    protected ServiceToolsModbus(IDeviceBrick deviceBrick)
    {
      m_DeviceBrick = deviceBrick;
    }

    public ParametersManagerPort ParametersManager { get; set; }

    public ModbusDrive Drive
    {
      get { return ((DeviceBrick)m_DeviceBrick).Drive; }
    }

    public bool Connect()
    {
      return Drive != null && Drive.Connect();
    }

    public bool LockDevice(LockStates role)
    {
      return Drive.TakeLock(role);
    }

    public bool WriteFunction(IParameter parameter, ushort value)
    {
      return Drive.Write(parameter.Id, value);
    }

    public bool DownloadUmasFile(string umasFile)
    {
      return Drive.Download(umasFile);
    }

    public void UnlockDevice()
    {
      Drive.ReleaseLock();
    }

    public void Disconnect()
    {
      Drive.Disconnect();
    }
  }

  public class ServiceToolsModbusATV71 : ServiceToolsModbus
  {
    public ServiceToolsModbusATV71(string serviceId, IDeviceBrick deviceBrick)
      : base(deviceBrick)
    {
    }
  }
}

namespace ATV71FunctionsTools
{
  public static class ConfigurationTools
  {
    public enum ConfigurationMode
    {
      SINGLECONFIGURATION,
      MULTICONFIGURATION,
      MULTIMOTOR
    }

    public static ConfigurationMode _GetLocalConfigurationMode(Ps2ParametersManagerPort parametersManager)
    {
      if (ValueOf(parametersManager, "CHM") == 1)
        return ConfigurationMode.MULTIMOTOR;
      if (ValueOf(parametersManager, "CNF1") != 0 || ValueOf(parametersManager, "CNF2") != 0)
        return ConfigurationMode.MULTICONFIGURATION;
      return ConfigurationMode.SINGLECONFIGURATION;
    }

    public static ConfigurationId _GetLocalActiveConfiguration(Ps2ParametersManagerPort parametersManager)
    {
      return (ConfigurationId)ValueOf(parametersManager, "CNFS");
    }

    public static bool _SaveCurrentConfigurationInEeprom(ServiceToolsModbus serviceTools, Ps2ParametersManagerPort parametersManager)
    {
      return serviceTools.Drive.SaveInEeprom();
    }

    private static int ValueOf(Ps2ParametersManagerPort parametersManager, string parameterId)
    {
      return Convert.ToInt32(parametersManager.GetValue(parameterId).AsObject());
    }
  }

  /// <summary>A small modeless window asking to wait while the function works.</summary>
  public class PleaseDialogBoxManager
  {
    private Form m_Window;

    public PleaseDialogBoxManager(DeviceBrick deviceBrick)
    {
    }

    public void LaunchWaitDialogBox()
    {
      m_Window = new Form { Text = "Please wait", ClientSize = new Size(220, 60), FormBorderStyle = FormBorderStyle.FixedDialog, ControlBox = false, StartPosition = FormStartPosition.CenterScreen };
      m_Window.Controls.Add(new Label { Text = "Please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
      m_Window.Show();
      m_Window.Refresh();
    }

    public void CloseWaitDialogBox()
    {
      m_Window.Close();
    }
  }
}
