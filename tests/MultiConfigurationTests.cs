using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using DD.FM;
using DD.SysDev.Architecture;
using DD.SysDev.Device;
using Ps2ParametersManager;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ATV71MultiConfiguration.Tests
{
  public class MultiConfigurationTests
  {
    private const string HelpTopic = "ATV71MultiConfiguration";
    /// <summary>
    /// The colour the tests expect on the panels of configurations that do not apply in
    /// single-configuration mode.
    /// </summary>
    private static readonly Color Grey = Color.FromArgb(127, 127, 127);

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with a fresh kernel, an
    /// offline device and default parameter values.
    /// </summary>
    private readonly Kernel m_Kernel = new Kernel("Test");
    private readonly DeviceBrick m_Device;
    private readonly Ps2ParametersManagerPort m_Parameters;

    /// <summary>
    /// Registers the screen factory under _MultiConfId with HelpTopic, so the test at 875 can check
    /// the help topic passed through Tag. The device has no parent, so it starts with its own
    /// ConnexionStatus set to OFFLINE.
    /// </summary>
    public MultiConfigurationTests()
    {
      new FunctionsManagerBrick(m_Kernel).RegisterComplexDialogBox(ATV71MultiConfigurationScreen._MultiConfId, () => new ATV71MultiConfigurationScreen(), HelpTopic);
      m_Device = new DeviceBrick(m_Kernel);
      m_Parameters = (Ps2ParametersManagerPort)m_Device.ParametersManager;
    }

    [Fact]
    public void OpensOnTheDrivesCurrentSettings()
    {
      // The switch labels map 1 to LI1 and 2 to LI2. CHM stays 0 and CNF1 is not 0, which the
      // configuration tools read as multi-configuration.
      SetValues(m_Parameters, cnf1: 1, cnf2: 2);
      SetNames("Pump", "Fan", "Conveyor");
      Run(screen =>
      {
        Assert.True(Get<RadioButton>(screen, "rbMultiConfigurations").Checked);
        Assert.Equal("LI1", ((KeyValuePair<int, string>)Get<ComboBox>(screen, "cb1LiAssign").SelectedItem).Value);
        Assert.Equal("LI2", ((KeyValuePair<int, string>)Get<ComboBox>(screen, "cb2LiAssign").SelectedItem).Value);
        Assert.Equal(new[] { "Pump", "Fan", "Conveyor" }, NameBoxes(screen).Select(box => box.Text));
        Assert.Equal(new[] { true, true, true }, NameBoxes(screen).Select(box => box.Enabled));
      });

      // Once the device is ONLINE with CNFS 1, the second configuration, only the second name box
      // is expected to be editable.
      m_Device.Connect(new ModbusDrive());
      SetValues(m_Parameters, cnfs: 1);
      Run(screen => Assert.Equal(new[] { false, true, false }, NameBoxes(screen).Select(box => box.Enabled)));
    }

    [Fact]
    public void ConfigurationTypeEnablesTheListsAndColoursThePanels()
    {
      Run(screen =>
      {
        // Multi-motor mode enables both input lists and gives each configuration's generic panel
        // the colour of its motor panel.
        Get<RadioButton>(screen, "rbMultiMotors").PerformClick();
        Assert.True(Get<ComboBox>(screen, "cb1LiAssign").Enabled && Get<ComboBox>(screen, "cb2LiAssign").Enabled);
        for (int conf = 1; conf <= 3; conf++)
          Assert.Equal(Get<Panel>(screen, "panelConf" + conf + "Generic").BackColor, Get<Panel>(screen, "panelConf" + conf + "Motor").BackColor);

        // Single-configuration mode disables the lists and greys configurations 2 and 3, but not
        // configuration 1.
        Get<RadioButton>(screen, "rbSingleConfiguration").PerformClick();
        Assert.False(Get<ComboBox>(screen, "cb1LiAssign").Enabled || Get<ComboBox>(screen, "cb2LiAssign").Enabled);
        Assert.Equal(Grey, Get<Panel>(screen, "panelConf2Generic").BackColor);
        Assert.Equal(Grey, Get<Panel>(screen, "panelConf3Generic").BackColor);
        Assert.NotEqual(Grey, Get<Panel>(screen, "panelConf1Generic").BackColor);
      });
    }

    [Fact]
    public void SameInputOnBothSwitchesOrAnEmptyNameDisablesOk()
    {
      SetValues(m_Parameters, cnf1: 1, cnf2: 2);
      Run(screen =>
      {
        // The watcher is started before the selection changes because the message box is modal and
        // blocks the assignment until it is closed. The list it returns is filled while that box
        // is shown, so it is complete by the assertion below.
        List<string> message = CloseNextMessageBox();
        // As the other tests show, a list index equals the value written, so index 1 is LI1, the
        // input the first switch already holds.
        Get<ComboBox>(screen, "cb2LiAssign").SelectedIndex = 1;
        Assert.Equal(new[] { "Logic input assignment", "The same logic input cannot switch both configuration bits: assign two different inputs." }, message);
        Assert.False(screen.CommandBar.buttonOK.Enabled);

        // Index 3 is LI3, which differs from the first switch and re-enables OK. Emptying any name
        // disables OK again.
        Get<ComboBox>(screen, "cb2LiAssign").SelectedIndex = 3;
        Assert.True(screen.CommandBar.buttonOK.Enabled);
        NameBoxes(screen)[2].Text = "";
        Assert.False(screen.CommandBar.buttonOK.Enabled);
      });
    }

    [Fact]
    public void OkAppliesTheChoicesWhileHelpAndCancelChangeNothing()
    {
      SetValues(m_Parameters, cnf1: 1, cnf2: 2);
      // Execute is expected to return true even when the user cancels.
      Assert.True(Run(screen =>
      {
        // Help must only record the topic and leave the window open. Cancel must then discard the
        // mode change and the renamed configuration.
        screen.CommandBar.buttonHelp.PerformClick();
        Assert.Equal(HelpTopic, screen.ShownHelpTopic);
        Assert.True(screen.FindForm().Visible);
        Get<RadioButton>(screen, "rbSingleConfiguration").PerformClick();
        NameBoxes(screen)[0].Text = "Changed";
        screen.CommandBar.buttonCancel.PerformClick();
      }));
      AssertValues(cnf1: 1, cnf2: 2, chm: 0);
      Assert.Equal("Configuration 1", m_Parameters.GetConfName(0).AsString());
      // After a cancel, no port operation is recorded and IsMultiConf stays false.
      Assert.Empty(m_Parameters.Operations);
      Assert.False(m_Parameters.IsMultiConf);

      Assert.True(Run(screen =>
      {
        // OK in multi-motor mode sets CHM to 1 and keeps the inputs already held by CNF1 and CNF2.
        Get<RadioButton>(screen, "rbMultiMotors").PerformClick();
        screen.CommandBar.buttonOK.PerformClick();
      }));
      AssertValues(cnf1: 1, cnf2: 2, chm: 1);
    }

    [Fact]
    public void AppliesOfflineEachConfigurationType()
    {
      Run(screen =>
      {
        Get<RadioButton>(screen, "rbMultiConfigurations").PerformClick();
        Get<ComboBox>(screen, "cb1LiAssign").SelectedIndex = 3;
        Get<ComboBox>(screen, "cb2LiAssign").SelectedIndex = 4;
        for (int conf = 0; conf < 3; conf++)
          NameBoxes(screen)[conf].Text = "Line " + conf;
        screen.CommandBar.buttonOK.PerformClick();
      });
      AssertValues(cnf1: 3, cnf2: 4, chm: 0);
      Assert.True(m_Parameters.IsMultiConf);
      // The offline apply is expected to record its port calls in exactly this order.
      Assert.Equal(new[] { "DisableConsistency", "UpdateCommonParamForMultiConf", "EnableConsistency", "UpdateParameters(True)" }, m_Parameters.Operations);
      for (int conf = 0; conf < 3; conf++)
        Assert.Equal("Line " + conf, m_Parameters.GetConfName(conf).AsString());

      // Operations is cleared so that the next run can be checked on its own. Switching from
      // multi-configuration to multi-motor is expected to record no port operation and to keep
      // IsMultiConf true.
      m_Parameters.Operations.Clear();
      Run(screen =>
      {
        Get<RadioButton>(screen, "rbMultiMotors").PerformClick();
        screen.CommandBar.buttonOK.PerformClick();
      });
      AssertValues(cnf1: 3, cnf2: 4, chm: 1);
      Assert.True(m_Parameters.IsMultiConf);
      Assert.Empty(m_Parameters.Operations);

      Run(screen =>
      {
        Get<RadioButton>(screen, "rbSingleConfiguration").PerformClick();
        screen.CommandBar.buttonOK.PerformClick();
      });
      // Single configuration resets both switches to 0 and clears IsMultiConf.
      AssertValues(cnf1: 0, cnf2: 0, chm: 0);
      Assert.False(m_Parameters.IsMultiConf);
    }

    [Fact]
    public void AppliesToTheConnectedDriveUnlessItRefuses()
    {
      ModbusDrive drive = new ModbusDrive();
      m_Device.Connect(drive);
      // CNFS 1 is ConfigurationId.Configuration2, the name the downloaded UMAS file must end with.
      SetValues(m_Parameters, cnfs: 1);
      Assert.True(Run(screen =>
      {
        Get<RadioButton>(screen, "rbMultiConfigurations").PerformClick();
        Get<ComboBox>(screen, "cb1LiAssign").SelectedIndex = 1;
        Get<ComboBox>(screen, "cb2LiAssign").SelectedIndex = 2;
        screen.CommandBar.buttonOK.PerformClick();
      }));
      Assert.Equal(new Dictionary<string, ushort> { { "CNF1", 1 }, { "CNF2", 2 }, { "CHM", 0 } }, drive.Values);
      Assert.Equal(new[] { "21.0.0.0.Configuration2" }, drive.DownloadedUmasFiles);
      // The EEPROM holds a snapshot of every value written. Afterwards the lock is released and
      // the drive is disconnected.
      Assert.Equal(drive.Values, drive.Eeprom);
      Assert.Null(drive.Lock);
      Assert.False(drive.Connected);

      // A drive that refuses the lock makes Execute return false, writes nothing, and is still
      // left disconnected.
      ModbusDrive locked = new ModbusDrive { RefuseLock = true };
      m_Device.Connect(locked);
      Assert.False(Run(screen => screen.CommandBar.buttonOK.PerformClick()));
      Assert.Empty(locked.Values);
      Assert.False(locked.Connected);

      // A drive that refuses the connection also makes Execute return false.
      m_Device.Connect(new ModbusDrive { RefuseConnection = true });
      Assert.False(Run(screen => screen.CommandBar.buttonOK.PerformClick()));
    }

    [Fact]
    public void ConnectionStateComesFromTheParentDeviceWhenTheDeviceHasNone()
    {
      // The child device gets no ConnexionStatus of its own. With CNFS 2, only the third box being
      // editable shows that the ONLINE state is read from the parent.
      DeviceBrick parent = new DeviceBrick(m_Kernel);
      parent.Connect(new ModbusDrive());
      DeviceBrick device = new DeviceBrick(m_Kernel, parent);
      SetValues((Ps2ParametersManagerPort)device.ParametersManager, cnfs: 2);
      Run(screen => Assert.Equal(new[] { false, false, true }, NameBoxes(screen).Select(box => box.Enabled)), device);
    }

    /// <summary>Runs the function as the host does, acting on its screen while it is shown; a screen left open is closed.</summary>
    private bool Run(Action<ATV71MultiConfigurationScreen> act, IDeviceBrick device = null)
    {
      Exception failure = null;
      bool status;
      // A WinForms timer ticks on the UI thread only while a message loop runs, which here is the
      // modal loop inside Execute. Every 20 ms it polls until the screen's window is open.
      using (Timer timer = new Timer { Interval = 20 })
      {
        timer.Tick += (sender, e) =>
        {
          // The functions manager adds the screen directly to its window's controls, so a search
          // one level deep finds it.
          ATV71MultiConfigurationScreen screen = Application.OpenForms.Cast<Form>()
            .SelectMany(form => form.Controls.OfType<ATV71MultiConfigurationScreen>()).FirstOrDefault();
          if (screen == null)
            return;
          // The timer is stopped before acting because act may open nested modal loops, such as a
          // message box, in which a further tick would run act a second time.
          timer.Stop();
          try
          {
            act(screen);
          }
          catch (Exception exception)
          {
            // An exception thrown inside a tick would escape into the message loop instead of the
            // test. It is kept here and rethrown after Execute, with its stack trace preserved.
            failure = exception;
          }
          // If act has not already closed the window through OK or Cancel, closing it ends the
          // modal loop so that Execute can return.
          if (Application.OpenForms.Cast<Form>().Contains(screen.FindForm()))
            screen.FindForm().Close();
        };
        timer.Start();
        status = new ATV71MultiConfiguration(device ?? m_Device).Execute();
      }
      if (failure != null)
        ExceptionDispatchInfo.Capture(failure).Throw();
      return status;
    }

    /// <summary>Closes the next message box once it is shown, keeping its title and text.</summary>
    private static List<string> CloseNextMessageBox()
    {
      List<string> seen = new List<string>();
      // The timer is disposed rather than stopped once the box is found. Disposing stops it, so it
      // fires only once.
      Timer timer = new Timer { Interval = 20 };
      timer.Tick += (sender, e) =>
      {
        // The box is recognised by the lblMessages label that CommonMessageBox.ShowModal adds. The
        // list gets the title first, then the joined messages.
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Controls.ContainsKey("lblMessages"));
        if (box == null)
          return;
        timer.Dispose();
        seen.Add(box.Text);
        seen.Add(box.Controls["lblMessages"].Text);
        box.Close();
      };
      timer.Start();
      // The list is returned empty and is filled only when a later modal loop shows the box.
      return seen;
    }

    private static T Get<T>(Control screen, string name) where T : Control
    {
      // The search goes through all nested controls. Single throws if no control, or more than
      // one, has that name.
      return (T)screen.Controls.Find(name, true).Single();
    }

    private static TextBox[] NameBoxes(Control screen)
    {
      return new[] { Get<TextBox>(screen, "tbConf1Name"), Get<TextBox>(screen, "tbConf2Name"), Get<TextBox>(screen, "tbConf3Name") };
    }

    /// <summary>
    /// Parameters that are not given are reset to 0. A value that is not among a parameter's labels
    /// (CNF1 and CNF2 take 0 to 6, CNFS 0 to 2) makes ChangeFrom return false and leaves the old
    /// value in place.
    /// </summary>
    private static void SetValues(Ps2ParametersManagerPort parameters, int cnf1 = 0, int cnf2 = 0, int cnfs = 0)
    {
      parameters.GetValue("CNF1").ChangeFrom(null, cnf1);
      parameters.GetValue("CNF2").ChangeFrom(null, cnf2);
      parameters.GetValue("CNFS").ChangeFrom(null, cnfs);
    }

    private void SetNames(params string[] names)
    {
      // Only as many names as given are set. The other configurations keep their current names.
      for (int conf = 0; conf < names.Length; conf++)
        m_Parameters.GetConfName(conf).ChangeFrom(null, names[conf]);
    }

    private void AssertValues(int cnf1, int cnf2, int chm)
    {
      // ChangeFrom on a labelled value stores the key as an int, so the boxed values compare equal
      // to the expected ints.
      Assert.Equal(new object[] { cnf1, cnf2, chm }, new[] { "CNF1", "CNF2", "CHM" }.Select(id => m_Parameters.GetValue(id).AsObject()));
    }
  }
}
