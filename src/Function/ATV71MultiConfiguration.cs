/*
 * Reads the drive's current multi-configuration state from the local parameter model, lets the
 * user edit it in a modal screen, and then applies the choices. ExecuteFunction is the entry
 * point. GetCurrentMultiConfState fills the shared m_MultiConfigurationOption object, the screen
 * edits that same object, and AskConfigurationType writes it back. It writes first to the local
 * CNF1, CNF2 and CHM parameters and the configuration names, then, when a link was up, to the
 * device itself. Each step's boolean result is combined with &=, so a single failed write makes
 * the whole run report false while the remaining steps still run.
 */
using System;
using System.Collections.Generic;
using DD.SysDev.Architecture;
using DD.SysDev.Device;
using ArchitectureLayer.Services;
using ArchitectureLayer.Architecture;
using ParametersManager.Architecture;
using ParametersManager.Valorizations;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Parameters;
using ATV71Dtm.Drive.DeviceServices.Common.Modbus.Tools;
using ATV71Dtm.Drive.DeviceServices.Common.Tools;
using ATV71FunctionsTools;
using Ps2ParametersManager;

namespace ATV71MultiConfiguration
{
  /// <summary>
  /// Result of the modal screen; AskForMultiConfiguration proceeds only on mrOk, and every other
  /// value counts as a cancel.
  /// </summary>
  public enum ModalResult
  {
    mrCancel,
    mrOk,
    mrHelp,
    mrNone,
    mrError,
    mrCancelConfirm
  }

  public class ATV71MultiConfiguration : FunctionService
  {
    #region Constants
    public const string _FunctionModelId = "ATV71MultiConfiguration";
    public const string _ServiceId = "ATV71MultiConfiguration";
    public const string ATTRIBUTE_VALUE = "Value";
    private const string ATTRIBUTE_ENUM_YES = "YES";
    private const string ATTRIBUTE_ENUM_OFFLINE = "OFFLINE";

    private const string _DeviceParameters = "DeviceParameters";
    /// <summary>
    /// The {0} placeholder takes a zero-based index; index 1 gives
    /// "...CFG#UmasDisplay.Conf1|ATB#ConfName".
    /// </summary>
    private const string _ConfNamePath = "MDL#DeviceParameters|CFG#UmasDisplay.Conf{0}|ATB#ConfName";
    /// <summary>
    /// Formatted with ActiveConf to name the file handed to DownloadUmasFile; for example,
    /// ActiveConf 2 gives "21.0.0.0.2".
    /// </summary>
    private const string _UmasDisplayName = "21.0.0.0.{0}";
    /// <summary>
    /// Switch key that decides the write order of CNF1 and CNF2 in AskConfigurationType.
    /// </summary>
    private const int _ParamSwitchNoKey = 0;
    private const string _DriveFunctionsModelId = "DEV#DriveFunctions";
    /// <summary>
    /// CHM receives 1 for the multi-motor type and 0 otherwise; CNF1 and CNF2 receive the keys of
    /// the two switch choices.
    /// </summary>
    public const string CHM_PARAMETER_PATH = "MDL#" + _DeviceParameters + @"|CFG#RAM|PRM#CHM";
    public const string CNFS_PARAMETER_PATH = "MDL#" + _DeviceParameters + @"|CFG#RAM|PRM#CNFS";
    public const string CNF1_PARAMETER_PATH = "MDL#" + _DeviceParameters + @"|CFG#RAM|PRM#CNF1";
    public const string CNF2_PARAMETER_PATH = "MDL#" + _DeviceParameters + @"|CFG#RAM|PRM#CNF2";

    private const string ATTRIBUTE_SYNCHRONIZED_PATH = @"MDL#Environment|CFG#States|CFG#ApplicativeStates|PRM#Synchronized|ATB#value";
    /// <summary>
    /// Connection state read by GetBooleanConnexionAttribute, where the value OFFLINE means
    /// disconnected.
    /// </summary>
    private const string ATTRIBUTE_CONNEXION_PATH = @"MDL#Environment|CFG#States|CFG#ApplicativeStates|PRM#ConnexionStatus|ATB#value";
    #endregion

    /// <summary>
    /// Combines the drive-functions model node with this service's own configuration node.
    /// </summary>
    public static readonly string _MultiConfigurationFunctionPath = 
      ElementPath._CreatePathFromNodes(new string[] { ElementPath._CreateNode("MDL", _DriveFunctionsModelId), ElementPath._CreateNode("CFG", _ServiceId) });

    private readonly IDeviceBrick m_DeviceBrick;
    private ServiceToolsModbus m_Servicetools;
    /// <summary>
    /// The as-cast gives null when the owner's manager is of another type, and the methods below
    /// dereference it directly, so the owner must supply a Ps2ParametersManagerPort.
    /// </summary>
    private readonly Ps2ParametersManagerPort m_ParametersManager;

    /// <summary>
    /// Shared state: filled by GetCurrentMultiConfState, edited by the modal screen, then read by
    /// AskConfigurationType.
    /// </summary>
    protected ATV71MultiConfigurationOption m_MultiConfigurationOption;

    public ATV71MultiConfiguration(IArchitectureElement serviceOwner)
      : base(_FunctionModelId, _ServiceId, serviceOwner)
    {
      // The owner must implement IDeviceBrick; the direct cast throws otherwise.
      m_DeviceBrick = (IDeviceBrick)serviceOwner;
      m_Servicetools = new ServiceToolsModbusATV71(_ServiceId, m_DeviceBrick) { ParametersManager = m_DeviceBrick.ParametersManager };
      m_MultiConfigurationOption = new ATV71MultiConfigurationOption();
      m_ParametersManager = m_DeviceBrick.ParametersManager as Ps2ParametersManagerPort;
    }

    /// <summary>
    /// Returns true when the screen is cancelled or the state read fails, because status is only
    /// lowered inside the confirmed branch.
    /// </summary>
    protected override bool ExecuteFunction()
    {
      bool status = true;

      if (AskForMultiConfiguration())
      {
        // The owner must also be a concrete DeviceBrick for the wait dialog; it is shown only
        // while the changes are applied.
        PleaseDialogBoxManager pleaseDialogBox = new PleaseDialogBoxManager((DeviceBrick)m_DeviceBrick);
        pleaseDialogBox.LaunchWaitDialogBox();

        status &= AskConfigurationType();

        pleaseDialogBox.CloseWaitDialogBox();
      }

      return status;
    }

    protected bool AskConfigurationType()
    {
      bool status = true;

      IParameter param1 = m_ParametersManager.GetElement(CNF1_PARAMETER_PATH) as IParameter;
      IParameter param2 = m_ParametersManager.GetElement(CNF2_PARAMETER_PATH) as IParameter;
      IParameter paramMultiMotor = m_ParametersManager.GetElement(CHM_PARAMETER_PATH) as IParameter;

      IAttribute attribute1 = param1.GetAttribute(ATTRIBUTE_VALUE);
      IAttribute attribute2 = param2.GetAttribute(ATTRIBUTE_VALUE);
      IAttribute attributeMultiMotor = paramMultiMotor.GetAttribute(ATTRIBUTE_VALUE);

      // When switch 1 is being set to key 0 and switch 2 to a non-zero key, CNF2 is written before
      // CNF1; in every other case CNF1 goes first. For example, keys (0, 5) write CNF2=5 then
      // CNF1=0.
      if (m_MultiConfigurationOption.ParamSwitch1.Key == _ParamSwitchNoKey && m_MultiConfigurationOption.ParamSwitch2.Key != _ParamSwitchNoKey)
      {
        status &= attribute2.ChangeFrom(this, m_MultiConfigurationOption.ParamSwitch2.Key);
        status &= attribute1.ChangeFrom(this, m_MultiConfigurationOption.ParamSwitch1.Key);
      }
      else
      {
        status &= attribute1.ChangeFrom(this, m_MultiConfigurationOption.ParamSwitch1.Key);
        status &= attribute2.ChangeFrom(this, m_MultiConfigurationOption.ParamSwitch2.Key);
      }

      // Only the multi-motor type sets CHM to 1; single and multi-configuration both write 0.
      ushort multimotor = 0;
      if (m_MultiConfigurationOption.ConfigurationType == ATV71MultiConfigurationOption.eConfigurationType.eMultiMotor)
        multimotor = 1;
      status &= attributeMultiMotor.ChangeFrom(this, multimotor);

      // The common-parameter update runs only for the multi-configuration type. Consistency checks
      // stay disabled during the update, and the in-progress flag brackets the whole sequence,
      // including the UpdateParameters call made after checks are re-enabled.
      if (m_MultiConfigurationOption.ConfigurationType != ATV71MultiConfigurationOption.eConfigurationType.eSingle && multimotor != 1)
      {
        m_ParametersManager.MultiConfAssignmentInProgress = true;
        m_ParametersManager.DisableConsistency();

        m_ParametersManager.UpdateCommonParamForMultiConf();

        m_ParametersManager.EnableConsistency();
        m_ParametersManager.UpdateParameters(true);
        m_ParametersManager.MultiConfAssignmentInProgress = false;
      }
      // True for both multi-configuration and multi-motor; only the single type clears it.
      m_ParametersManager.IsMultiConf = (m_MultiConfigurationOption.ConfigurationType != ATV71MultiConfigurationOption.eConfigurationType.eSingle);

      status &= SetConfsNames(m_MultiConfigurationOption.ConfigurationsNames);

      // IsConnected was captured before the screen opened, so the device writes depend on the link
      // state at that moment.
      if (m_MultiConfigurationOption.IsConnected)
      {
        if (m_Servicetools.Connect())
        {
          if (m_Servicetools.LockDevice(LockStates.ROLE_EXPERT))
          {
            string targetConfigurationUmasFile = String.Format(_UmasDisplayName, m_MultiConfigurationOption.ActiveConf);

            // Écriture du paramètre ParamSwitch1
            status &= m_Servicetools.WriteFunction(param1, (ushort)m_MultiConfigurationOption.ParamSwitch1.Key);

            // Écriture du paramètre ParamSwitch2
            status &= m_Servicetools.WriteFunction(param2, (ushort)m_MultiConfigurationOption.ParamSwitch2.Key);

            // Écriture du paramètre ChMot
            status &= m_Servicetools.WriteFunction(paramMultiMotor, multimotor);

            // Téléchargement du fichier
            status &= m_Servicetools.DownloadUmasFile(targetConfigurationUmasFile);

            // Sauvegarde en EEPROM
            status &= ConfigurationTools._SaveCurrentConfigurationInEeprom(m_Servicetools, m_ParametersManager);

            // Unlock runs after all writes whatever their results, and Disconnect runs after a
            // successful Connect even when locking failed.
            m_Servicetools.UnlockDevice();
          }
          else
          {
            status = false;
          }

          m_Servicetools.Disconnect();
        }
        else
        {
          status = false;
        }
      }

      return status;
    }

    /// <summary>
    /// Reads as many names as the list already holds and overwrites its entries in place; a null
    /// name keeps the existing entry. The result is always true, and each ConfName attribute must
    /// exist.
    /// </summary>
    protected bool GetConfsNames(IList<string> configurationsNames)
    {
      bool status = true;

      for (int i = 0; i < configurationsNames.Count; i++)
      {
        string path = String.Format(_ConfNamePath, i);
        IAttribute confNameAttribute = m_ParametersManager.GetAttribute(path);

        string confName = confNameAttribute.AsString();

        if (confName != null)
          configurationsNames[i] = confName;
      }

      return status;
    }

    /// <summary>
    /// Writes the list in index order to Conf0, Conf1 and so on; the outcome of ChangeFrom is not
    /// checked, so the result is always true.
    /// </summary>
    protected bool SetConfsNames(IList<string> configurationsNames)
    {
      bool status = true;

      for (int i = 0; i < configurationsNames.Count; i++)
      {
        string confname = configurationsNames[i];
        string path = String.Format(_ConfNamePath, i);
        IAttribute confNameAttribute = m_ParametersManager.GetAttribute(path);

        confNameAttribute.ChangeFrom(this, confname);
      }
      return status;
    }

    protected static KeyValuePair<int, string> GetEnumAttribute(IParameter parameter)
    {
      // The key is the attribute's object value converted to int, and the label is the same
      // attribute rendered as a string.
      int key = Convert.ToInt32(parameter.GetAttribute(ATTRIBUTE_VALUE).AsObject());
      string valueString = parameter.GetAttribute(ATTRIBUTE_VALUE).AsString();
      return new KeyValuePair<int, string>(key, valueString);
    }

    protected bool GetCurrentMultiConfState()
    {
      bool status = true;

      IParameter param1 = m_ParametersManager.GetElement(CNF1_PARAMETER_PATH) as IParameter;
      IParameter param2 = m_ParametersManager.GetElement(CNF2_PARAMETER_PATH) as IParameter;

      // Connection state and local configuration mode are read before the switches, so the screen
      // starts from the model's current values.
      m_MultiConfigurationOption.IsConnected = GetBooleanConnexionAttribute();

      ConfigurationTools.ConfigurationMode confMode = ConfigurationTools._GetLocalConfigurationMode(m_ParametersManager);

      m_MultiConfigurationOption.ActiveConf = ConfigurationTools._GetLocalActiveConfiguration(m_ParametersManager);

      m_MultiConfigurationOption.ParamSwitch1 = GetEnumAttribute(param1);
      m_MultiConfigurationOption.ParamSwitch2 = GetEnumAttribute(param2);

      // MULTIMOTOR maps to eMultiMotor, MULTICONFIGURATION to eMultiConf, and any other mode to
      // eSingle.
      if (confMode == ConfigurationTools.ConfigurationMode.MULTIMOTOR)
      {
        m_MultiConfigurationOption.ConfigurationType = ATV71MultiConfigurationOption.eConfigurationType.eMultiMotor;
      }
      else
        if (confMode == ConfigurationTools.ConfigurationMode.MULTICONFIGURATION)
        {
          m_MultiConfigurationOption.ConfigurationType = ATV71MultiConfigurationOption.eConfigurationType.eMultiConf;
        }
        else
        {
          m_MultiConfigurationOption.ConfigurationType = ATV71MultiConfigurationOption.eConfigurationType.eSingle;
        }

      // Possible values are taken from CNF1's definition only and offered for both switches.
      m_MultiConfigurationOption.AllowedValues = m_ParametersManager.ActiveInterpreter.GetParameterPossibleValues(param1.Id);

      // Status is still true here, so this call's result alone decides the return value.
      status = status && GetConfsNames(m_MultiConfigurationOption.ConfigurationsNames);

      return status;
    }

    protected bool AskForMultiConfiguration()
    {
      // The screen is shown only when the current state was read successfully.
      bool status = GetCurrentMultiConfState();

      if (status)
        status = ATV71MultiConfigurationScreen.ShowModal(new object[] { m_MultiConfigurationOption }, kernel) == ModalResult.mrOk;

      return status;
    }

    /// <summary>
    /// connection state: true unless the device is offline
    /// </summary>
    private bool GetBooleanConnexionAttribute()
    {
      bool result = false;
      IAttribute connectionAttribute = m_DeviceBrick.ExtraDataParametersManager.GetAttribute(ATTRIBUTE_CONNEXION_PATH);
      // Falls back to the parent device's extra data when the brick has no connection attribute of
      // its own.
      if (connectionAttribute == null && m_DeviceBrick.ParentDevice != null)
        connectionAttribute = m_DeviceBrick.ParentDevice.ExtraDataParametersManager.GetAttribute(ATTRIBUTE_CONNEXION_PATH);

      // With no attribute found, the result is false; any value other than OFFLINE counts as
      // connected.
      if (connectionAttribute != null)
        result = connectionAttribute.AsString() != ATTRIBUTE_ENUM_OFFLINE;

      return result;
    }
  }

}
