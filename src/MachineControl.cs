/*
 * Provides a settings page that edits a data format (binary or ASCII), an IP address and a port
 * number, each stored under a "[node],name" key built from the Def* fields. The constructor builds
 * the controls and then records each label's text in m_TitleTbl under the same key, so the titles
 * and the stored values share one key. DoDataExchange moves values between the controls and the
 * store through the base DDX helpers. The port spinner accepts only its Minimum or Maximum. The
 * key, change and leave handlers steer it back to one of those two values, and iPortNo keeps the
 * last accepted value so bad input can be undone.
 */
namespace BradeVel.Drivers.YOK_LETH
{
    using BradeVel.BaseClasses.EditDriver;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class MachineControl : DriverControl
    {
        private Button Default;
        private Label lIPAddress;
        private Label lDataFormat;
        private RadioButton rBinary;
        private RadioButton rAscii;
        private IContainer components;
        private string DefPortNo = "portno";
        private string DefDataFrom = "datafrom";
        private string DefIpAddress = "ipaddress";
        private Label lPortNo;
        private NumericUpDown udPort;
        /// <summary>
        /// Last accepted port value, used to restore the spinner after empty, unparsable or
        /// rejected input.
        /// </summary>
        private int iPortNo;
        private IPControl ipControl;

        public MachineControl()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because the label texts come from the
            // resources loaded there.
            base.m_TitleTbl[string.Format("[node],{0}", this.DefDataFrom)] = this.lDataFormat.Text;
            base.m_TitleTbl[string.Format("[node],{0}", this.DefPortNo)] = this.lPortNo.Text;
            base.m_TitleTbl[string.Format("[node],{0}", this.DefIpAddress)] = this.lIPAddress.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(MachineControl));
            this.Default = new Button();
            this.lIPAddress = new Label();
            this.lDataFormat = new Label();
            this.rBinary = new RadioButton();
            this.rAscii = new RadioButton();
            this.lPortNo = new Label();
            this.udPort = new NumericUpDown();
            this.ipControl = new IPControl();
            ((ISupportInitialize) this.udPort).BeginInit();
            base.SuspendLayout();
            this.Default.AccessibleDescription = manager.GetString("Default.AccessibleDescription");
            this.Default.AccessibleName = manager.GetString("Default.AccessibleName");
            this.Default.Anchor = (AnchorStyles) manager.GetObject("Default.Anchor");
            this.Default.BackgroundImage = (Image) manager.GetObject("Default.BackgroundImage");
            this.Default.Dock = (DockStyle) manager.GetObject("Default.Dock");
            this.Default.Enabled = (bool) manager.GetObject("Default.Enabled");
            this.Default.FlatStyle = (FlatStyle) manager.GetObject("Default.FlatStyle");
            this.Default.Font = (Font) manager.GetObject("Default.Font");
            this.Default.Image = (Image) manager.GetObject("Default.Image");
            this.Default.ImageAlign = (ContentAlignment) manager.GetObject("Default.ImageAlign");
            this.Default.ImageIndex = (int) manager.GetObject("Default.ImageIndex");
            this.Default.ImeMode = (ImeMode) manager.GetObject("Default.ImeMode");
            this.Default.Location = (Point) manager.GetObject("Default.Location");
            this.Default.Name = "Default";
            this.Default.RightToLeft = (RightToLeft) manager.GetObject("Default.RightToLeft");
            this.Default.Size = (Size) manager.GetObject("Default.Size");
            this.Default.TabIndex = (int) manager.GetObject("Default.TabIndex");
            this.Default.Text = manager.GetString("Default.Text");
            this.Default.TextAlign = (ContentAlignment) manager.GetObject("Default.TextAlign");
            this.Default.Visible = (bool) manager.GetObject("Default.Visible");
            this.Default.Click += new EventHandler(this.Default_Click);
            this.lIPAddress.AccessibleDescription = manager.GetString("lIPAddress.AccessibleDescription");
            this.lIPAddress.AccessibleName = manager.GetString("lIPAddress.AccessibleName");
            this.lIPAddress.Anchor = (AnchorStyles) manager.GetObject("lIPAddress.Anchor");
            this.lIPAddress.AutoSize = (bool) manager.GetObject("lIPAddress.AutoSize");
            this.lIPAddress.Dock = (DockStyle) manager.GetObject("lIPAddress.Dock");
            this.lIPAddress.Enabled = (bool) manager.GetObject("lIPAddress.Enabled");
            this.lIPAddress.Font = (Font) manager.GetObject("lIPAddress.Font");
            this.lIPAddress.Image = (Image) manager.GetObject("lIPAddress.Image");
            this.lIPAddress.ImageAlign = (ContentAlignment) manager.GetObject("lIPAddress.ImageAlign");
            this.lIPAddress.ImageIndex = (int) manager.GetObject("lIPAddress.ImageIndex");
            this.lIPAddress.ImeMode = (ImeMode) manager.GetObject("lIPAddress.ImeMode");
            this.lIPAddress.Location = (Point) manager.GetObject("lIPAddress.Location");
            this.lIPAddress.Name = "lIPAddress";
            this.lIPAddress.RightToLeft = (RightToLeft) manager.GetObject("lIPAddress.RightToLeft");
            this.lIPAddress.Size = (Size) manager.GetObject("lIPAddress.Size");
            this.lIPAddress.TabIndex = (int) manager.GetObject("lIPAddress.TabIndex");
            this.lIPAddress.Text = manager.GetString("lIPAddress.Text");
            this.lIPAddress.TextAlign = (ContentAlignment) manager.GetObject("lIPAddress.TextAlign");
            this.lIPAddress.Visible = (bool) manager.GetObject("lIPAddress.Visible");
            this.lDataFormat.AccessibleDescription = manager.GetString("lDataFormat.AccessibleDescription");
            this.lDataFormat.AccessibleName = manager.GetString("lDataFormat.AccessibleName");
            this.lDataFormat.Anchor = (AnchorStyles) manager.GetObject("lDataFormat.Anchor");
            this.lDataFormat.AutoSize = (bool) manager.GetObject("lDataFormat.AutoSize");
            this.lDataFormat.Dock = (DockStyle) manager.GetObject("lDataFormat.Dock");
            this.lDataFormat.Enabled = (bool) manager.GetObject("lDataFormat.Enabled");
            this.lDataFormat.Font = (Font) manager.GetObject("lDataFormat.Font");
            this.lDataFormat.Image = (Image) manager.GetObject("lDataFormat.Image");
            this.lDataFormat.ImageAlign = (ContentAlignment) manager.GetObject("lDataFormat.ImageAlign");
            this.lDataFormat.ImageIndex = (int) manager.GetObject("lDataFormat.ImageIndex");
            this.lDataFormat.ImeMode = (ImeMode) manager.GetObject("lDataFormat.ImeMode");
            this.lDataFormat.Location = (Point) manager.GetObject("lDataFormat.Location");
            this.lDataFormat.Name = "lDataFormat";
            this.lDataFormat.RightToLeft = (RightToLeft) manager.GetObject("lDataFormat.RightToLeft");
            this.lDataFormat.Size = (Size) manager.GetObject("lDataFormat.Size");
            this.lDataFormat.TabIndex = (int) manager.GetObject("lDataFormat.TabIndex");
            this.lDataFormat.Text = manager.GetString("lDataFormat.Text");
            this.lDataFormat.TextAlign = (ContentAlignment) manager.GetObject("lDataFormat.TextAlign");
            this.lDataFormat.Visible = (bool) manager.GetObject("lDataFormat.Visible");
            this.rBinary.AccessibleDescription = manager.GetString("rBinary.AccessibleDescription");
            this.rBinary.AccessibleName = manager.GetString("rBinary.AccessibleName");
            this.rBinary.Anchor = (AnchorStyles) manager.GetObject("rBinary.Anchor");
            this.rBinary.Appearance = (Appearance) manager.GetObject("rBinary.Appearance");
            this.rBinary.BackgroundImage = (Image) manager.GetObject("rBinary.BackgroundImage");
            this.rBinary.CheckAlign = (ContentAlignment) manager.GetObject("rBinary.CheckAlign");
            this.rBinary.Dock = (DockStyle) manager.GetObject("rBinary.Dock");
            this.rBinary.Enabled = (bool) manager.GetObject("rBinary.Enabled");
            this.rBinary.FlatStyle = (FlatStyle) manager.GetObject("rBinary.FlatStyle");
            this.rBinary.Font = (Font) manager.GetObject("rBinary.Font");
            this.rBinary.Image = (Image) manager.GetObject("rBinary.Image");
            this.rBinary.ImageAlign = (ContentAlignment) manager.GetObject("rBinary.ImageAlign");
            this.rBinary.ImageIndex = (int) manager.GetObject("rBinary.ImageIndex");
            this.rBinary.ImeMode = (ImeMode) manager.GetObject("rBinary.ImeMode");
            this.rBinary.Location = (Point) manager.GetObject("rBinary.Location");
            this.rBinary.Name = "rBinary";
            this.rBinary.RightToLeft = (RightToLeft) manager.GetObject("rBinary.RightToLeft");
            this.rBinary.Size = (Size) manager.GetObject("rBinary.Size");
            this.rBinary.TabIndex = (int) manager.GetObject("rBinary.TabIndex");
            this.rBinary.Text = manager.GetString("rBinary.Text");
            this.rBinary.TextAlign = (ContentAlignment) manager.GetObject("rBinary.TextAlign");
            this.rBinary.Visible = (bool) manager.GetObject("rBinary.Visible");
            this.rAscii.AccessibleDescription = manager.GetString("rAscii.AccessibleDescription");
            this.rAscii.AccessibleName = manager.GetString("rAscii.AccessibleName");
            this.rAscii.Anchor = (AnchorStyles) manager.GetObject("rAscii.Anchor");
            this.rAscii.Appearance = (Appearance) manager.GetObject("rAscii.Appearance");
            this.rAscii.BackgroundImage = (Image) manager.GetObject("rAscii.BackgroundImage");
            this.rAscii.CheckAlign = (ContentAlignment) manager.GetObject("rAscii.CheckAlign");
            this.rAscii.Dock = (DockStyle) manager.GetObject("rAscii.Dock");
            this.rAscii.Enabled = (bool) manager.GetObject("rAscii.Enabled");
            this.rAscii.FlatStyle = (FlatStyle) manager.GetObject("rAscii.FlatStyle");
            this.rAscii.Font = (Font) manager.GetObject("rAscii.Font");
            this.rAscii.Image = (Image) manager.GetObject("rAscii.Image");
            this.rAscii.ImageAlign = (ContentAlignment) manager.GetObject("rAscii.ImageAlign");
            this.rAscii.ImageIndex = (int) manager.GetObject("rAscii.ImageIndex");
            this.rAscii.ImeMode = (ImeMode) manager.GetObject("rAscii.ImeMode");
            this.rAscii.Location = (Point) manager.GetObject("rAscii.Location");
            this.rAscii.Name = "rAscii";
            this.rAscii.RightToLeft = (RightToLeft) manager.GetObject("rAscii.RightToLeft");
            this.rAscii.Size = (Size) manager.GetObject("rAscii.Size");
            this.rAscii.TabIndex = (int) manager.GetObject("rAscii.TabIndex");
            this.rAscii.Text = manager.GetString("rAscii.Text");
            this.rAscii.TextAlign = (ContentAlignment) manager.GetObject("rAscii.TextAlign");
            this.rAscii.Visible = (bool) manager.GetObject("rAscii.Visible");
            this.lPortNo.AccessibleDescription = manager.GetString("lPortNo.AccessibleDescription");
            this.lPortNo.AccessibleName = manager.GetString("lPortNo.AccessibleName");
            this.lPortNo.Anchor = (AnchorStyles) manager.GetObject("lPortNo.Anchor");
            this.lPortNo.AutoSize = (bool) manager.GetObject("lPortNo.AutoSize");
            this.lPortNo.Dock = (DockStyle) manager.GetObject("lPortNo.Dock");
            this.lPortNo.Enabled = (bool) manager.GetObject("lPortNo.Enabled");
            this.lPortNo.Font = (Font) manager.GetObject("lPortNo.Font");
            this.lPortNo.Image = (Image) manager.GetObject("lPortNo.Image");
            this.lPortNo.ImageAlign = (ContentAlignment) manager.GetObject("lPortNo.ImageAlign");
            this.lPortNo.ImageIndex = (int) manager.GetObject("lPortNo.ImageIndex");
            this.lPortNo.ImeMode = (ImeMode) manager.GetObject("lPortNo.ImeMode");
            this.lPortNo.Location = (Point) manager.GetObject("lPortNo.Location");
            this.lPortNo.Name = "lPortNo";
            this.lPortNo.RightToLeft = (RightToLeft) manager.GetObject("lPortNo.RightToLeft");
            this.lPortNo.Size = (Size) manager.GetObject("lPortNo.Size");
            this.lPortNo.TabIndex = (int) manager.GetObject("lPortNo.TabIndex");
            this.lPortNo.Text = manager.GetString("lPortNo.Text");
            this.lPortNo.TextAlign = (ContentAlignment) manager.GetObject("lPortNo.TextAlign");
            this.lPortNo.Visible = (bool) manager.GetObject("lPortNo.Visible");
            this.udPort.AccessibleDescription = manager.GetString("udPort.AccessibleDescription");
            this.udPort.AccessibleName = manager.GetString("udPort.AccessibleName");
            this.udPort.Anchor = (AnchorStyles) manager.GetObject("udPort.Anchor");
            this.udPort.Dock = (DockStyle) manager.GetObject("udPort.Dock");
            this.udPort.Enabled = (bool) manager.GetObject("udPort.Enabled");
            this.udPort.Font = (Font) manager.GetObject("udPort.Font");
            this.udPort.ImeMode = (ImeMode) manager.GetObject("udPort.ImeMode");
            this.udPort.Location = (Point) manager.GetObject("udPort.Location");
            this.udPort.Maximum = new decimal(new int[] { 12291, 0, 0, 0 });
            this.udPort.Minimum = new decimal(new int[] { 12289, 0, 0, 0 });
            this.udPort.Name = "udPort";
            this.udPort.RightToLeft = (RightToLeft) manager.GetObject("udPort.RightToLeft");
            this.udPort.Size = (Size) manager.GetObject("udPort.Size");
            this.udPort.TabIndex = (int) manager.GetObject("udPort.TabIndex");
            this.udPort.TextAlign = (HorizontalAlignment) manager.GetObject("udPort.TextAlign");
            this.udPort.ThousandsSeparator = (bool) manager.GetObject("udPort.ThousandsSeparator");
            this.udPort.UpDownAlign = (LeftRightAlignment) manager.GetObject("udPort.UpDownAlign");
            this.udPort.Value = new decimal(new int[] { 12289, 0, 0, 0 });
            this.udPort.Visible = (bool) manager.GetObject("udPort.Visible");
            this.udPort.KeyPress += new KeyPressEventHandler(this.udPort_KeyPress);
            this.udPort.ValueChanged += new EventHandler(this.udPort_ValueChanged);
            this.ipControl.AccessibleDescription = manager.GetString("ipControl.AccessibleDescription");
            this.ipControl.AccessibleName = manager.GetString("ipControl.AccessibleName");
            this.ipControl.Anchor = (AnchorStyles) manager.GetObject("ipControl.Anchor");
            this.ipControl.AutoScroll = (bool) manager.GetObject("ipControl.AutoScroll");
            this.ipControl.AutoScrollMargin = (Size) manager.GetObject("ipControl.AutoScrollMargin");
            this.ipControl.AutoScrollMinSize = (Size) manager.GetObject("ipControl.AutoScrollMinSize");
            this.ipControl.BackgroundImage = (Image) manager.GetObject("ipControl.BackgroundImage");
            this.ipControl.Dock = (DockStyle) manager.GetObject("ipControl.Dock");
            this.ipControl.Enabled = (bool) manager.GetObject("ipControl.Enabled");
            this.ipControl.Font = (Font) manager.GetObject("ipControl.Font");
            this.ipControl.ImeMode = (ImeMode) manager.GetObject("ipControl.ImeMode");
            this.ipControl.Location = (Point) manager.GetObject("ipControl.Location");
            this.ipControl.Name = "ipControl";
            this.ipControl.RightToLeft = (RightToLeft) manager.GetObject("ipControl.RightToLeft");
            this.ipControl.Size = (Size) manager.GetObject("ipControl.Size");
            this.ipControl.TabIndex = (int) manager.GetObject("ipControl.TabIndex");
            this.ipControl.Visible = (bool) manager.GetObject("ipControl.Visible");
            this.AccessibleDescription = manager.GetString("$this.AccessibleDescription");
            this.AccessibleName = manager.GetString("$this.AccessibleName");
            this.AutoScroll = (bool) manager.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (Size) manager.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (Size) manager.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (Image) manager.GetObject("$this.BackgroundImage");
            base.Controls.Add(this.ipControl);
            base.Controls.Add(this.udPort);
            base.Controls.Add(this.rBinary);
            base.Controls.Add(this.lIPAddress);
            base.Controls.Add(this.Default);
            base.Controls.Add(this.lDataFormat);
            base.Controls.Add(this.rAscii);
            base.Controls.Add(this.lPortNo);
            base.Enabled = (bool) manager.GetObject("$this.Enabled");
            this.Font = (Font) manager.GetObject("$this.Font");
            base.ImeMode = (ImeMode) manager.GetObject("$this.ImeMode");
            base.Location = (Point) manager.GetObject("$this.Location");
            base.Name = "MachineControl";
            this.RightToLeft = (RightToLeft) manager.GetObject("$this.RightToLeft");
            base.Size = (Size) manager.GetObject("$this.Size");
            ((ISupportInitialize) this.udPort).EndInit();
            base.ResumeLayout(false);
        }

        private bool IsIPAddressString(string strCtrlName)
        {
            TextBox ctrl = (TextBox) base.ControlGet(strCtrlName);
            int parts = 0;
            int startIndex = 0;
            string address = "";
            while (true)
            {
                int end = ctrl.Text.IndexOf('.', startIndex);
                // Only the fourth part may end at the end of the text. For "1.2.3", the third part
                // finds no dot while parts is 2, so end stays -1 and the check returns false.
                if ((parts >= 3) && (end < 0))
                {
                    end = ctrl.Text.Length;
                }
                if (end < startIndex)
                {
                    return false;
                }
                // Skips leading zeros but keeps the last character, so "000" is read as "0".
                while ((startIndex < (end - 1)) && (ctrl.Text[startIndex] == '0'))
                {
                    startIndex++;
                }
                string part = ctrl.Text.Substring(startIndex, end - startIndex);
                startIndex = end + 1;
                // An empty part, as in "1..2", has length 0 and is rejected here.
                if ((part.Length > 3) || (part.Length <= 0))
                {
                    return false;
                }
                int octet = 0;
                try
                {
                    octet = int.Parse(part);
                }
                catch (Exception)
                {
                    return false;
                }
                if ((octet < 0) || (octet > byte.MaxValue))
                {
                    return false;
                }
                address = address + octet.ToString("000");
                if (++parts >= 4)
                {
                    break;
                }
                address = address + ".";
            }
            ctrl.Text = address;
            return true;
        }

        public override uint DoDataExchange(bool bSave)
        {
            uint port;
            uint result = 0;
            bool badPort = false;
            string maximum = this.udPort.Maximum.ToString();
            // Text longer than the maximum's digits (five for 12291) is rejected without parsing.
            if (this.udPort.Text.Length > maximum.Length)
            {
                badPort = true;
            }
            else
            {
                try
                {
                    port = uint.Parse(this.udPort.Text);
                    // Only the two end values are valid, so 12290 lies inside the spinner's range
                    // but is still rejected.
                    if ((port != this.udPort.Minimum) && (port != this.udPort.Maximum))
                    {
                        badPort = true;
                    }
                }
                catch (Exception)
                {
                    badPort = true;
                }
            }
            if (badPort)
            {
                this.udPort.Text = this.iPortNo.ToString();
                // 0xffff is reported only when saving. Either way, the text is first reset to the
                // last accepted port.
                result = 0xffff;
            }
            // Both radio buttons share one key, with rBinary storing "0" and rAscii storing "1".
            base.DDX_Radio(bSave, this.rBinary, string.Format("[node],{0}", this.DefDataFrom), "0");
            base.DDX_Radio(bSave, this.rAscii, string.Format("[node],{0}", this.DefDataFrom), "1");
            base.DDX_Text(bSave, this.ipControl, string.Format("[node],{0}", this.DefIpAddress));
            base.DDX_Text(bSave, this.udPort, string.Format("[node],{0}", this.DefPortNo));
            this.iPortNo = (int) this.udPort.Value;
            if (bSave && (result != 0))
            {
                return result;
            }
            return 0;
        }

        private void Default_Click(object sender, EventArgs e)
        {
            this.SetDefaultValue(true);
        }

        private void udPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters below a space, such as backspace, pass through. Printable characters
            // other than digits are marked handled, so they never reach the text.
            if (e.KeyChar >= ' ')
            {
                switch (e.KeyChar)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        return;
                }
                e.Handled = true;
            }
        }

        private void udPort_ValueChanged(object sender, EventArgs e)
        {
            if (this.udPort.Text.Length <= 0)
            {
                this.udPort.Value = this.iPortNo;
            }
            else
            {
                uint shownPort = (uint) this.udPort.Maximum;
                try
                {
                    shownPort = uint.Parse(this.udPort.Text);
                }
                catch (Exception)
                {
                    this.udPort.Value = this.iPortNo;
                    return;
                }
                // The displayed text is compared with the new Value to tell which way the user
                // stepped. For example, if the text shows 12289 and Value is 12290, Value jumps to
                // 12291. If the text shows 12291 and Value is 12290, Value drops to 12289, so the
                // middle value is skipped.
                if (((this.udPort.Minimum <= shownPort) && (shownPort < this.udPort.Maximum)) && (shownPort < this.udPort.Value))
                {
                    this.udPort.Value = this.udPort.Maximum;
                }
                else if (((this.udPort.Minimum < shownPort) && (shownPort <= this.udPort.Maximum)) && (shownPort > this.udPort.Value))
                {
                    this.udPort.Value = this.udPort.Minimum;
                }
                this.iPortNo = (int) this.udPort.Value;
            }
        }

        public override bool EventLeaveSpin(object sender)
        {
            // The port check applies only to udPort, and only when m_Event holds an entry for it.
            // Every other control uses the base handling.
            if ((sender != this.udPort) || (base.m_Event[sender] == null))
            {
                return base.EventLeaveSpin(sender);
            }
            bool outOfRange = false;
            Control control = sender as Control;
            try
            {
                decimal port = decimal.Parse(control.Text);
                if ((port != this.udPort.Minimum) && (port != this.udPort.Maximum))
                {
                    outOfRange = true;
                }
            }
            catch
            {
                outOfRange = true;
            }
            if (outOfRange)
            {
                try
                {
                    string range = this.udPort.Minimum.ToString() + ", " + this.udPort.Maximum.ToString();
                    base.ShowRangeError(range);
                }
                catch
                {
                }
                finally
                {
                    // Reloads the control from the key stored in m_Event, with bSave false, even
                    // if showing the error throws.
                    base.DDX_Text(false, control, base.m_Event[sender].ToString());
                }
            }
            return !outOfRange;
        }
    }
}
