// Example: does the host's part and no more. It creates the stand-in kernel and device brick
// (offline, or connected to the stand-in drive with --connected), registers the screen with the
// functions manager, runs the multi-configuration function and prints what came of it.
using System;
using ArchitectureLayer.Architecture;
using DD.FM;
using DD.SysDev.Device;
using Ps2ParametersManager;

namespace ATV71MultiConfiguration.Example
{
  internal static class Program
  {
    [STAThread]
    private static int Main(string[] args)
    {
      Kernel kernel = new Kernel("ATV71");
      new FunctionsManagerBrick(kernel).RegisterComplexDialogBox(ATV71MultiConfigurationScreen._MultiConfId, () => new ATV71MultiConfigurationScreen(), "ATV71MultiConfiguration");
      DeviceBrick device = new DeviceBrick(kernel);
      ModbusDrive drive = new ModbusDrive();
      if (args.Length > 0 && args[0] == "--connected")
        device.Connect(drive);

      bool status = new ATV71MultiConfiguration(device).Execute();

      Ps2ParametersManagerPort parameters = (Ps2ParametersManagerPort)device.ParametersManager;
      Console.WriteLine("Function returned " + status);
      foreach (string id in new[] { "CNF1", "CNF2", "CHM" })
        Console.WriteLine(id + " = " + parameters.GetValue(id).AsString());
      for (int conf = 0; conf < 3; conf++)
        Console.WriteLine("Configuration " + (conf + 1) + " name = " + parameters.GetConfName(conf).AsString());
      Console.WriteLine("IsMultiConf = " + parameters.IsMultiConf);
      if (device.Drive != null)
      {
        foreach (var written in drive.Values)
          Console.WriteLine("Drive received " + written.Key + " = " + written.Value);
        Console.WriteLine("Drive received UMAS files: " + string.Join(", ", drive.DownloadedUmasFiles));
        Console.WriteLine("Drive saved in EEPROM: " + (drive.Eeprom != null));
      }
      return status ? 0 : 1;
    }
  }
}
