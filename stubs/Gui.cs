// Stand-in for the host's GUI library, message box and functions manager: the dialog base with its
// command bar, and the manager that shows a registered dialog modally in a window. Written from how
// the multi-configuration screen calls them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using DD.FM.Architecture;
using GUILibraryInterfaces.Common;
using GUILibraryInterfaces.DialogBox;

namespace GUILibraryInterfaces.Common
{
  public class PropertyModel
  {
    public enum OperationValue
    {
      none
    }

    public string AttributeName { get; set; }
    public string AttributeType { get; set; }
    public OperationValue Operation { get; set; }
  }
}

namespace GUILibraryInterfaces.DialogBox
{
  public class PSCommandBar : FlowLayoutPanel
  {
    public readonly Button buttonOK = new Button { Name = "buttonOK", Text = "OK" };
    public readonly Button buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel" };
    public readonly Button buttonHelp = new Button { Name = "buttonHelp", Text = "Help" };

    public PSCommandBar()
    {
      Dock = DockStyle.Bottom;
      Height = 32;
      FlowDirection = FlowDirection.RightToLeft;
      Controls.AddRange(new Control[] { buttonHelp, buttonCancel, buttonOK });
    }
  }

  /// <summary>A dialog's content with its command bar; Result holds the modal result, then the user data.</summary>
  public abstract class PSDialogBoxStandard : UserControl
  {
    public IKernel kernel;
    private bool m_Validated;

    protected PSDialogBoxStandard()
    {
      PSBackColor = new PropertyModel();
      PSVisible = new PropertyModel();
      PSWidgetIdentifer = new PropertyModel();
      CommandBar = new PSCommandBar();
      CommandBar.buttonOK.Click += (sender, e) =>
      {
        m_Validated = ValidateDialog();
        if (m_Validated)
          FindForm().Close();
      };
      CommandBar.buttonCancel.Click += (sender, e) => FindForm().Close();
      CommandBar.buttonHelp.Click += (sender, e) => HelpDialog();
      Controls.Add(CommandBar);
    }

    public PSCommandBar CommandBar { get; private set; }
    public object Result { get; private set; }
    public string ShownHelpTopic { get; private set; }
    public PropertyModel PSBackColor { get; private set; }
    public PropertyModel PSVisible { get; private set; }
    public PropertyModel PSWidgetIdentifer { get; private set; }

    public virtual void SetUserData(params object[] userData)
    {
      object[] result = new object[userData.Length + 1];
      userData.CopyTo(result, 1);
      Result = result;
    }

    protected abstract bool ValidateDialog();
    protected abstract void CancelOrCloseDialog();
    protected abstract void HelpDialog();

    protected void ShowHelp(string topic)
    {
      ShownHelpTopic = topic;
      Console.WriteLine("Help topic: " + topic);
    }

    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);
      Form window = Parent as Form;
      if (window != null)
        window.FormClosed += (sender, args) =>
        {
          if (!m_Validated)
            CancelOrCloseDialog();
        };
    }
  }
}

namespace ATV71CommonMessageBox
{
  public enum MsgIco
  {
    ERROR
  }

  public enum MsgStyle
  {
    MODAL
  }

  public enum MsgBt
  {
    OK
  }

  public class MsgConf
  {
    public MsgConf(MsgIco icon, MsgStyle style, MsgBt buttons, string title)
    {
      Title = title;
    }

    public string Title { get; private set; }
  }

  public static class CommonMessageBox
  {
    /// <summary>Shows the messages under the title, with an error icon and an OK button, until closed.</summary>
    public static void ShowModal(MsgConf msgConf, List<string> messages, IKernel kernel)
    {
      using (Form box = new Form { Text = msgConf.Title, ClientSize = new Size(360, 110), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen })
      {
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        box.Controls.Add(new Label { Name = "lblMessages", Text = string.Join(Environment.NewLine, messages), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft });
        box.Controls.Add(new PictureBox { Image = SystemIcons.Error.ToBitmap(), Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage });
        box.Controls.Add(ok);
        box.AcceptButton = ok;
        box.ShowDialog();
      }
    }
  }
}

namespace DD.FM.Architecture
{
  public delegate PSDialogBoxStandard ComplexDialogBoxFactory();
}

namespace DD.FM
{
  /// <summary>The host's user-functions manager: shows the dialogs registered under their ids.</summary>
  public class FunctionsManagerBrick
  {
    private readonly IKernel m_Kernel;
    private readonly Dictionary<string, KeyValuePair<ComplexDialogBoxFactory, string>> m_Dialogs =
      new Dictionary<string, KeyValuePair<ComplexDialogBoxFactory, string>>();

    public FunctionsManagerBrick(IKernel kernel)
    {
      m_Kernel = kernel;
      kernel.ElementsProvider.Register(kernel.DomainId + "#FunctionModule#FunctionModule.DD.UserFunctions", this);
    }

    public void RegisterComplexDialogBox(string id, ComplexDialogBoxFactory factory, string helpTopic)
    {
      m_Dialogs[id] = new KeyValuePair<ComplexDialogBoxFactory, string>(factory, helpTopic);
    }

    public object[] DisplayComplexDialogBox(string id, object[] userData)
    {
      KeyValuePair<ComplexDialogBoxFactory, string> registration = m_Dialogs[id];
      PSDialogBoxStandard dialog = registration.Key();
      dialog.kernel = m_Kernel;
      dialog.Tag = registration.Value;
      dialog.SetUserData(userData);
      using (Form window = new Form { Text = dialog.Text, ClientSize = dialog.Size, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterScreen })
      {
        dialog.Dock = DockStyle.Fill;
        window.Controls.Add(dialog);
        window.ShowDialog();
      }
      return dialog.Result as object[];
    }
  }
}
