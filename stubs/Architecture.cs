// Stand-in for the host DTM framework: its kernel and elements provider, element paths, function
// services and the device brick that owns the drive's parameter models. Written from how the
// multi-configuration function calls them; the real host cannot be had.
using System.Collections.Generic;
using ArchitectureLayer.Architecture;
using ParametersManager.Architecture;
using ParametersManager.Valorizations;
using Ps2ParametersManager;

namespace ArchitectureLayer.Architecture
{
  public interface IArchitectureElement
  {
    IKernel Kernel { get; }
  }

  public interface IKernel
  {
    string DomainId { get; }
    ElementsProvider ElementsProvider { get; }
  }

  public class Kernel : IKernel
  {
    public Kernel(string domainId)
    {
      DomainId = domainId;
      ElementsProvider = new ElementsProvider();
    }

    public string DomainId { get; private set; }
    public ElementsProvider ElementsProvider { get; private set; }
  }

  public class ElementsProvider
  {
    private readonly Dictionary<string, object> m_Elements = new Dictionary<string, object>();

    public void Register(string path, object element)
    {
      m_Elements[path] = element;
    }

    public T GetElement<T>(string path) where T : class
    {
      object element;
      return m_Elements.TryGetValue(path, out element) ? element as T : null;
    }
  }

  public static class ElementPath
  {
    public static string _CreateNode(string type, string name)
    {
      return type + "#" + name;
    }

    public static string _CreatePathFromNodes(string[] nodes)
    {
      return string.Join("|", nodes);
    }
  }
}

namespace ArchitectureLayer.Services
{
  public abstract class FunctionService
  {
    protected readonly IKernel kernel;

    protected FunctionService(string functionModelId, string serviceId, IArchitectureElement serviceOwner)
    {
      kernel = serviceOwner.Kernel;
    }

    /// <summary>Runs the function, as the host does when the user starts it.</summary>
    public bool Execute()
    {
      return ExecuteFunction();
    }

    protected abstract bool ExecuteFunction();
  }
}

namespace DD.SysDev.Architecture
{
  public interface IDeviceBrick : IArchitectureElement
  {
    ParametersManagerPort ParametersManager { get; }
    ParametersManagerPort ExtraDataParametersManager { get; }
    IDeviceBrick ParentDevice { get; }
  }
}

namespace DD.SysDev.Device
{
  using DD.SysDev.Architecture;

  public class DeviceBrick : IDeviceBrick
  {
    public const string ConnexionStatusPath = "MDL#Environment|CFG#States|CFG#ApplicativeStates|PRM#ConnexionStatus|ATB#value";

    /// <summary>A device behind a parent device leaves its connection state to the parent.</summary>
    public DeviceBrick(IKernel kernel, IDeviceBrick parentDevice = null)
    {
      Kernel = kernel;
      ParentDevice = parentDevice;
      ParametersManager = new Ps2ParametersManagerPort();
      ExtraDataParametersManager = new ParametersManagerPort();
      if (parentDevice == null)
        ExtraDataParametersManager.Add(ConnexionStatusPath, new ValueAttribute("OFFLINE"));
    }

    public IKernel Kernel { get; private set; }
    public ParametersManagerPort ParametersManager { get; private set; }
    public ParametersManagerPort ExtraDataParametersManager { get; private set; }
    public IDeviceBrick ParentDevice { get; private set; }

    /// <summary>The drive reached over Modbus, once connected.</summary>
    public ModbusDrive Drive { get; private set; }

    public void Connect(ModbusDrive drive)
    {
      Drive = drive;
      ExtraDataParametersManager.GetAttribute(ConnexionStatusPath).ChangeFrom(this, "ONLINE");
    }
  }
}
