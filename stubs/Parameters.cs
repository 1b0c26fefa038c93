// Stand-in for the host's parameter model and the drive's parameter manager port: parameters and
// attributes found by path (MDL#…|CFG#…|PRM#…, attributes with …|ATB#…), with the few drive
// parameters that the multi-configuration function reads and writes.
using System;
using System.Collections.Generic;
using ParametersManager.Architecture;
using ParametersManager.Valorizations;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Parameters;

namespace ParametersManager.Valorizations.Attributes
{
  public interface IAttribute
  {
    bool ChangeFrom(object source, object value);
    string AsString();
    object AsObject();
  }
}

namespace ParametersManager.Valorizations.Parameters
{
  public interface IParameter
  {
    string Id { get; }
    IAttribute GetAttribute(string name);
  }
}

namespace ParametersManager.Valorizations
{
  /// <summary>A value; an enumerated one holds a key among its labels.</summary>
  public class ValueAttribute : IAttribute
  {
    private readonly Dictionary<int, string> m_Labels;
    private object m_Value;

    public ValueAttribute(object value, Dictionary<int, string> labels = null)
    {
      m_Value = value;
      m_Labels = labels;
    }

    public Dictionary<int, string> Labels
    {
      get { return m_Labels; }
    }

    public bool ChangeFrom(object source, object value)
    {
      if (m_Labels != null)
      {
        int key = Convert.ToInt32(value);
        if (!m_Labels.ContainsKey(key))
          return false;
        value = key;
      }
      m_Value = value;
      return true;
    }

    public string AsString()
    {
      if (m_Labels != null)
        return m_Labels[(int)m_Value];
      return m_Value == null ? null : m_Value.ToString();
    }

    public object AsObject()
    {
      return m_Value;
    }
  }

  public class Parameter : IParameter
  {
    private readonly ValueAttribute m_Value;

    public Parameter(string id, int value, Dictionary<int, string> possibleValues)
    {
      Id = id;
      m_Value = new ValueAttribute(value, possibleValues);
    }

    public string Id { get; private set; }

    public IAttribute GetAttribute(string name)
    {
      return name == "Value" ? m_Value : null;
    }
  }
}

namespace ParametersManager.Architecture
{
  public class ParametersManagerPort
  {
    private readonly Dictionary<string, object> m_Elements = new Dictionary<string, object>();

    public void Add(string path, object element)
    {
      m_Elements[path] = element;
    }

    public object GetElement(string path)
    {
      object element;
      return m_Elements.TryGetValue(path, out element) ? element : null;
    }

    public IAttribute GetAttribute(string path)
    {
      return GetElement(path) as IAttribute;
    }
  }
}

namespace Ps2ParametersManager
{
  public class Ps2ParametersManagerPort : ParametersManagerPort
  {
    public const string RamPath = "MDL#DeviceParameters|CFG#RAM|PRM#";
    public const string ConfNamePath = "MDL#DeviceParameters|CFG#UmasDisplay.Conf{0}|ATB#ConfName";

    /// <summary>What was asked of the port, in order.</summary>
    public readonly List<string> Operations = new List<string>();

    public Ps2ParametersManagerPort()
    {
      Dictionary<int, string> switches = new Dictionary<int, string> { { 0, "No" } };
      for (int input = 1; input <= 6; input++)
        switches.Add(input, "LI" + input);

      AddParameter("CHM", new Dictionary<int, string> { { 0, "No" }, { 1, "Yes" } });
      AddParameter("CNFS", new Dictionary<int, string> { { 0, "CNF0" }, { 1, "CNF1" }, { 2, "CNF2" } });
      AddParameter("CNF1", switches);
      AddParameter("CNF2", switches);
      for (int conf = 0; conf < 3; conf++)
        Add(string.Format(ConfNamePath, conf), new ValueAttribute("Configuration " + (conf + 1)));

      ActiveInterpreter = new Interpreter(this);
    }

    public bool MultiConfAssignmentInProgress { get; set; }
    public bool IsMultiConf { get; set; }
    public Interpreter ActiveInterpreter { get; private set; }

    public IAttribute GetValue(string parameterId)
    {
      return ((IParameter)GetElement(RamPath + parameterId)).GetAttribute("Value");
    }

    public void DisableConsistency()
    {
      Operations.Add("DisableConsistency");
    }

    public void EnableConsistency()
    {
      Operations.Add("EnableConsistency");
    }

    public void UpdateCommonParamForMultiConf()
    {
      Operations.Add("UpdateCommonParamForMultiConf");
    }

    public void UpdateParameters(bool all)
    {
      Operations.Add("UpdateParameters(" + all + ")");
    }

    public IAttribute GetConfName(int conf)
    {
      return GetAttribute(string.Format(ConfNamePath, conf));
    }

    private void AddParameter(string id, Dictionary<int, string> possibleValues)
    {
      Add(RamPath + id, new Parameter(id, 0, possibleValues));
    }
  }

  public class Interpreter
  {
    private readonly Ps2ParametersManagerPort m_Port;

    public Interpreter(Ps2ParametersManagerPort port)
    {
      m_Port = port;
    }

    public Dictionary<int, string> GetParameterPossibleValues(string parameterId)
    {
      return new Dictionary<int, string>(((ValueAttribute)m_Port.GetValue(parameterId)).Labels);
    }
  }
}
