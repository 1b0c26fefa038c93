/*
 * Edits a shared multi-configuration option object in a dialog box. SetUserData takes the object,
 * loads its allowed values into the two switch combos and shows its type, switches and three
 * names. Radio, text and combo events then recompute which controls are enabled, whether OK may be
 * pressed and which panels show configuration or grayed colors. On OK, ValidateDialog writes the
 * control state back into the same object and stores mrOk in the first slot of Result. The static
 * ShowModal opens the dialog through the domain's functions manager and returns the modal result
 * it reports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ArchitectureLayer.Architecture;
using GUILibraryInterfaces.DialogBox;

using ATV71Dtm.Drive.DeviceServices.Common.Tools.ConfigurationTools;

using ATV71MultiConfiguration.Properties;
using ATV71CommonMessageBox;
using DD.FM;
using DD.FM.Architecture;

namespace ATV71MultiConfiguration
{
    public partial class ATV71MultiConfigurationScreen : PSDialogBoxStandard
    {
        /// <summary>
        /// ShowModal fills {0} with kernel.DomainId to build the element path of the domain's
        /// functions manager.
        /// </summary>
        private const string _FunctionManagerBrickPath = "{0}#FunctionModule#FunctionModule.DD.UserFunctions";
        public const string _MultiConfId = "ATV71MultiConfId";

        /// <summary>
        /// Set by SetUserData. ValidateDialog writes into this instance, so a caller holding the
        /// same object sees the edits.
        /// </summary>
        private ATV71MultiConfigurationOption ReferenceKeeperMultiConfOption;

        private readonly Color genericParametersConf1Color;
        private readonly Color genericParametersConf2Color;
        private readonly Color genericParametersConf3Color;
        private readonly Color motorParametersColor;
        private readonly Color grayedColor; //Don't use same color as 'genericParametersConf3Color'

        public ATV71MultiConfigurationScreen()
        {
            InitializeComponent();

            // The palette is read from the designer-set panel colors after InitializeComponent,
            // before UpdateRectanglesColor starts repainting those panels.
            genericParametersConf1Color = panelConf1Generic.BackColor;
            genericParametersConf2Color = panelConf2Generic.BackColor;
            genericParametersConf3Color = panelConf3Generic.BackColor;
            motorParametersColor = panelConf1Motor.BackColor;
            grayedColor = panelConf2Motor.BackColor;
        }

        /// <summary>
        /// A missing manager leaves mrNone and any exception yields mrError. Otherwise the result
        /// is the first element of the reply, cast to ModalResult.
        /// </summary>
        public static ModalResult ShowModal(object[] userData, IKernel kernel)
        {
            ModalResult ret = ModalResult.mrNone;
            try
            {
                FunctionsManagerBrick manager = kernel.ElementsProvider.GetElement<FunctionsManagerBrick>(string.Format
                    (_FunctionManagerBrickPath, kernel.DomainId));

                if (manager != null)
                {
                    object[] res = manager.DisplayComplexDialogBox(_MultiConfId, userData);
                    object k1 = res[1];
                    object k2 = res[2];
                    if (res != null && res.Length > 0)
                    {
                        ret = (ModalResult)res[0];
                    }
                }

            }
            catch
            {
                ret = ModalResult.mrError;
            }

            return ret;
        }

        /// <summary>
        /// While connected, only the name box of the active configuration stays editable, and an
        /// ActiveConf outside the three handled values leaves all three disabled. While
        /// disconnected, all three are editable.
        /// </summary>
        protected void UpdateConfsNameState()
        {
            if (ReferenceKeeperMultiConfOption.IsConnected)
            {
                tbConf1Name.Enabled = false;
                tbConf2Name.Enabled = false;
                tbConf3Name.Enabled = false;

                switch (ReferenceKeeperMultiConfOption.ActiveConf)
                {
                    case ConfigurationId.Configuration1:
                        tbConf1Name.Enabled = true;
                        break;
                    case ConfigurationId.Configuration2:
                        tbConf2Name.Enabled = true;
                        break;
                    case ConfigurationId.Configuration3:
                        tbConf3Name.Enabled = true;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                tbConf1Name.Enabled = true;
                tbConf2Name.Enabled = true;
                tbConf3Name.Enabled = true;
            }

        }

        /// <summary>
        /// Starts from single mode with the first entry in each combo, then applies the stored
        /// mode; any type other than eSingle or eMultiConf checks the multi-motor button. Setting
        /// Checked and Text raises the event handlers, which refresh enabled states, colors and the
        /// OK button.
        /// </summary>
        protected void InitialiseDisplayFromValues()
        {
            rbSingleConfiguration.Checked = true;
            // Needs at least one item in each combo, so AllowedValues must not be empty.
            cb1LiAssign.SelectedIndex = 0;
            cb2LiAssign.SelectedIndex = 0;

            if (ReferenceKeeperMultiConfOption.ConfigurationType != ATV71MultiConfigurationOption.eConfigurationType.eSingle)
            {
                if (ReferenceKeeperMultiConfOption.ConfigurationType == ATV71MultiConfigurationOption.eConfigurationType.eMultiConf)
                    rbMultiConfigurations.Checked = true;
                else
                    rbMultiMotors.Checked = true;

                // The stored pair is located among the items by Equals, which for KeyValuePair
                // compares both key and value.
                cb1LiAssign.SelectedItem = ReferenceKeeperMultiConfOption.ParamSwitch1;
                cb2LiAssign.SelectedItem = ReferenceKeeperMultiConfOption.ParamSwitch2;
            }

            tbConf1Name.Text = ReferenceKeeperMultiConfOption.ConfigurationsNames[0];
            tbConf2Name.Text = ReferenceKeeperMultiConfOption.ConfigurationsNames[1];
            tbConf3Name.Text = ReferenceKeeperMultiConfOption.ConfigurationsNames[2];
        }

        /// <summary>
        /// In single mode the combo choices are discarded and both switches are reset to the first
        /// allowed value. Returning true accepts the dialog.
        /// </summary>
        protected override bool ValidateDialog()
        {
            ReferenceKeeperMultiConfOption.ParamSwitch1 =
            (KeyValuePair<int, string>)cb1LiAssign.SelectedItem;
            ReferenceKeeperMultiConfOption.ParamSwitch2 =
            (KeyValuePair<int, string>)cb2LiAssign.SelectedItem;

            if (rbSingleConfiguration.Checked == true)
            {
                ReferenceKeeperMultiConfOption.ConfigurationType = ATV71MultiConfigurationOption.eConfigurationType.eSingle;
                ReferenceKeeperMultiConfOption.ParamSwitch1 =
                (KeyValuePair<int, string>)cb1LiAssign.Items[0];
                ReferenceKeeperMultiConfOption.ParamSwitch2 =
                (KeyValuePair<int, string>)cb2LiAssign.Items[0];
            }
            else if (rbMultiConfigurations.Checked == true)
            {
                ReferenceKeeperMultiConfOption.ConfigurationType = ATV71MultiConfigurationOption.eConfigurationType.eMultiConf;
            }
            else if (rbMultiMotors.Checked == true)
            {
                ReferenceKeeperMultiConfOption.ConfigurationType = ATV71MultiConfigurationOption.eConfigurationType.eMultiMotor;
            }


            // Names are copied into the option's own array because ConfigurationsNames has no
            // setter.
            ReferenceKeeperMultiConfOption.ConfigurationsNames[0] = tbConf1Name.Text;
            ReferenceKeeperMultiConfOption.ConfigurationsNames[1] = tbConf2Name.Text;
            ReferenceKeeperMultiConfOption.ConfigurationsNames[2] = tbConf3Name.Text;

            (Result as object[])[0] = (int)ModalResult.mrOk;

            return true;
        }

        /// <summary>
        /// Only marks the reply as cancelled; the option object is not touched here.
        /// </summary>
        protected override void CancelOrCloseDialog()
        {
            (Result as object[])[0] = (int)ModalResult.mrCancel;
        }

        /// <summary>
        /// Expects the option object in userData[0]. The base class receives a new two-element
        /// array holding that object and this screen.
        /// </summary>
        public override void SetUserData(params object[] userData)
        {
            ReferenceKeeperMultiConfOption =
            userData[0] as ATV71MultiConfigurationOption;
            userData = new object[2] { ReferenceKeeperMultiConfOption, this };

            base.SetUserData(userData);

            // Clearing first keeps repeated calls from duplicating entries. Both combos get the
            // same pairs in the same order, so equal SelectedIndex values mean the same
            // assignment.
            cb1LiAssign.Items.Clear();
            cb2LiAssign.Items.Clear();

            foreach (KeyValuePair<int, string> pair in ReferenceKeeperMultiConfOption.AllowedValues)
            {
                cb1LiAssign.Items.Add(pair);
                cb2LiAssign.Items.Add(pair);
            }

            // Must come after the field assignment and the fill: initialisation selects index 0,
            // and the handlers it triggers read ReferenceKeeperMultiConfOption.
            InitialiseDisplayFromValues();

            UpdateConfsNameState();
        }

        /// <summary>
        /// Tag must be set, since its text is the help topic passed to ShowHelp.
        /// </summary>
        protected override void HelpDialog()
        {
            ShowHelp(Tag.ToString());
        }

        protected void UpdateLiState()
        {
            bool enabled = false;

            if (!rbSingleConfiguration.Checked)
            {
                enabled = true;
            }

            cb1LiAssign.Enabled = enabled;
            cb2LiAssign.Enabled = enabled;
        }


        /// <summary>
        /// Generic panel 1 always keeps its color, and single mode grays generic panels 2 and 3.
        /// Multi-motor gives the three motor panels the three generic colors; the other modes show
        /// motor panel 1 in the motor color and gray panels 2 and 3.
        /// </summary>
        protected void UpdateRectanglesColor()
        {
            //Generic part
            panelConf1Generic.BackColor = this.genericParametersConf1Color;

            if (rbSingleConfiguration.Checked)
            {
                panelConf2Generic.BackColor = grayedColor;
                panelConf3Generic.BackColor = grayedColor;
            }
            else
            {
                panelConf2Generic.BackColor = genericParametersConf2Color;
                panelConf3Generic.BackColor = genericParametersConf3Color;
            }

            //Motor part
            if (rbMultiMotors.Checked)
            {
                panelConf1Motor.BackColor = genericParametersConf1Color;
                panelConf2Motor.BackColor = genericParametersConf2Color;
                panelConf3Motor.BackColor = genericParametersConf3Color;
            }
            else
            {
                panelConf1Motor.BackColor = motorParametersColor;
                panelConf2Motor.BackColor = grayedColor;
                panelConf3Motor.BackColor = grayedColor;
            }
        }

        /// <summary>
        /// Switching radios raises this for the button losing the check and for the one gaining it.
        /// Each pass reads only the current state, so both passes end in the same display.
        /// </summary>
        private void rbCheckedChanged(object sender, EventArgs e)
        {
            UpdateLiState();
            UpdateConfsNameState();
            UpdateOkButtonState();
            UpdateRectanglesColor();
        }

        private void tbTextChanged(object sender, EventArgs e)
        {
            this.UpdateOkButtonState();
        }

        /// <summary>
        /// Warns with a modal message when both combos hold the same entry in a multi mode.
        /// UpdateOkButtonState then keeps OK disabled while the conflict remains.
        /// </summary>
        private void cbSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsLiAssignmentValid())
            {
                MsgConf msgConf = new MsgConf(MsgIco.ERROR, MsgStyle.MODAL, MsgBt.OK, Resources.ERROR_ASSIGNMENT_TITLE);
                List<string> msgs = new List<string>() { Resources.ERROR_ASSIGNMENT };
                CommonMessageBox.ShowModal(msgConf, msgs, kernel);
            }

            UpdateOkButtonState();
        }

        /// <summary>
        /// Single mode never conflicts. Otherwise equal indexes, for example both combos at index
        /// 2, mean the same assignment twice and fail.
        /// </summary>
        protected bool IsLiAssignmentValid()
        {
            bool retVal = true;
            if (rbSingleConfiguration.Checked != true &&
                cb1LiAssign.SelectedIndex == cb2LiAssign.SelectedIndex)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// OK is enabled only when the assignment is valid and all three names are non-empty, so a
        /// blank third name disables it even in single mode. The flag is also returned.
        /// </summary>
        protected bool UpdateOkButtonState()
        {
            bool retVal = true;
            if (IsLiAssignmentValid() != true ||
                string.IsNullOrEmpty(tbConf1Name.Text) ||
                string.IsNullOrEmpty(tbConf2Name.Text) ||
                string.IsNullOrEmpty(tbConf3Name.Text))
            {
                retVal = false;
            }
            CommandBar.buttonOK.Enabled = retVal;
            return retVal;
        }
    }
}
