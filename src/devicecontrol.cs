/*
 * Edits a device address as three parts: a device type picked in a combo box, an address typed in
 * a text box, and a CPU number held by a 1–4 spinner that textBox1 mirrors as text.
 * ControlInitialize fills the combo and m_Tbl, which maps device codes to type names, for the
 * current group; DoDataExchange returns uint.MaxValue while that table is empty. Save joins the
 * parts, normalises them through m_api and writes "dev,address"; load splits that string back into
 * the controls, substituting a default address when it cannot be read.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.YOK_LETH
{
	/// <summary>
	/// DeviceControl の概要の説明です。
	/// </summary>
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		private System.Windows.Forms.ComboBox ComboDeviceType;
		private System.Windows.Forms.TextBox EditAddress;
		private System.Windows.Forms.NumericUpDown nCpuNo;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Last whole number typed into textBox1, kept even outside 1–4 so DoDataExchange can
		/// refuse it; the spinner itself only takes in-range values.
		/// </summary>
		int nNowCpuNo = 1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button Btn;

		// ************************************************************************
		// * 関数名：DeviceControl
		// * 機　能：コンストラクタ処理
		// * 引　数：なし
		// * 戻り値：なし
		// * 作成日：
		// ************************************************************************
		public DeviceControl()
		{
			InitializeComponent();
			this.m_Tbl = new Hashtable();

			// The combo, address box and spinner fields are rebound to the controls found by name,
			// so all later code works on those instances.
			Control ctl;
			ctl = ControlGet("ComboDeviceType");
			this.ComboDeviceType = (System.Windows.Forms.ComboBox)ctl;

			ctl = ControlGet("EditAddress");
			this.EditAddress = (System.Windows.Forms.TextBox)ctl;

			ctl = ControlGet("nCpuNo");
			this.nCpuNo = (System.Windows.Forms.NumericUpDown)ctl;

			int sx;
			int sy;
			// Narrows the address box by the spinner's width to make room for it.
			sy = EditAddress.Size.Height;
			// A 120-pixel box beside a 40-pixel spinner becomes 80 pixels wide.
			sx = (EditAddress.Size.Width - nCpuNo.Size.Width);
			EditAddress.Size = new System.Drawing.Size( sx, sy );
			
			// Editのタブオーダーを最後に持ってくる
			string[] ctrllist = {"BtnBack","BtnA","BtnB","BtnC","BtnD","BtnE","BtnF","BtnClr",
									"Btn7","Btn8","Btn9",
									"Btn4","Btn5","Btn6",
									"Btn1","Btn2","Btn3",
									"Btn0","BtnEnt", null };
			ctl = ControlGet("BtnBack");
			this.Btn = (System.Windows.Forms.Button)ctl;
			// textBox1 takes BtnBack's old tab index and the listed buttons follow in list order;
			// with BaseNo 10, BtnBack becomes 11 and BtnEnt, the 19th entry, becomes 29. The null
			// entry ends the loop.
			int BaseNo = Btn.TabIndex;
			textBox1.TabIndex = BaseNo;
			for(int i = 0 ; ctrllist[i] != null ; i++){
				ctl = ControlGet(ctrllist[i]);
				this.Btn = (System.Windows.Forms.Button)ctl;
				Btn.TabIndex = BaseNo + i + 1;
			}
		}

		// **************************************************************************
		// * 関数名：Dispose
		// * 機　能：破棄処理
		// * 引　数：disposing
		// * 戻り値：なし
		// **************************************************************************
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナ生成のコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceControl));
			this.nCpuNo = new System.Windows.Forms.NumericUpDown();
			this.textBox1 = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.nCpuNo)).BeginInit();
			this.SuspendLayout();
			// 
			// nCpuNo
			// 
			this.nCpuNo.AccessibleDescription = resources.GetString("nCpuNo.AccessibleDescription");
			this.nCpuNo.AccessibleName = resources.GetString("nCpuNo.AccessibleName");
			this.nCpuNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("nCpuNo.Anchor")));
			this.nCpuNo.BackColor = System.Drawing.SystemColors.Window;
			this.nCpuNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("nCpuNo.Dock")));
			this.nCpuNo.Enabled = ((bool)(resources.GetObject("nCpuNo.Enabled")));
			this.nCpuNo.Font = ((System.Drawing.Font)(resources.GetObject("nCpuNo.Font")));
			this.nCpuNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("nCpuNo.ImeMode")));
			this.nCpuNo.Location = ((System.Drawing.Point)(resources.GetObject("nCpuNo.Location")));
			this.nCpuNo.Maximum = new System.Decimal(new int[] {
																   4,
																   0,
																   0,
																   0});
			this.nCpuNo.Minimum = new System.Decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			this.nCpuNo.Name = "nCpuNo";
			this.nCpuNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("nCpuNo.RightToLeft")));
			this.nCpuNo.Size = ((System.Drawing.Size)(resources.GetObject("nCpuNo.Size")));
			this.nCpuNo.TabIndex = ((int)(resources.GetObject("nCpuNo.TabIndex")));
			this.nCpuNo.TabStop = false;
			this.nCpuNo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("nCpuNo.TextAlign")));
			this.nCpuNo.ThousandsSeparator = ((bool)(resources.GetObject("nCpuNo.ThousandsSeparator")));
			this.nCpuNo.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("nCpuNo.UpDownAlign")));
			this.nCpuNo.Value = new System.Decimal(new int[] {
																 1,
																 0,
																 0,
																 0});
			this.nCpuNo.Visible = ((bool)(resources.GetObject("nCpuNo.Visible")));
			this.nCpuNo.ValueChanged += new System.EventHandler(this.nCpuNo_ValueChanged);
			// 
			// textBox1
			// 
			this.textBox1.AccessibleDescription = resources.GetString("textBox1.AccessibleDescription");
			this.textBox1.AccessibleName = resources.GetString("textBox1.AccessibleName");
			this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox1.Anchor")));
			this.textBox1.AutoSize = ((bool)(resources.GetObject("textBox1.AutoSize")));
			this.textBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox1.BackgroundImage")));
			this.textBox1.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
			this.textBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox1.Dock")));
			this.textBox1.Enabled = ((bool)(resources.GetObject("textBox1.Enabled")));
			this.textBox1.Font = ((System.Drawing.Font)(resources.GetObject("textBox1.Font")));
			this.textBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox1.ImeMode")));
			this.textBox1.Location = ((System.Drawing.Point)(resources.GetObject("textBox1.Location")));
			this.textBox1.MaxLength = ((int)(resources.GetObject("textBox1.MaxLength")));
			this.textBox1.Multiline = ((bool)(resources.GetObject("textBox1.Multiline")));
			this.textBox1.Name = "textBox1";
			this.textBox1.PasswordChar = ((char)(resources.GetObject("textBox1.PasswordChar")));
			this.textBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox1.RightToLeft")));
			this.textBox1.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox1.ScrollBars")));
			this.textBox1.Size = ((System.Drawing.Size)(resources.GetObject("textBox1.Size")));
			this.textBox1.TabIndex = ((int)(resources.GetObject("textBox1.TabIndex")));
			this.textBox1.Text = resources.GetString("textBox1.Text");
			this.textBox1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox1.TextAlign")));
			this.textBox1.Visible = ((bool)(resources.GetObject("textBox1.Visible")));
			this.textBox1.WordWrap = ((bool)(resources.GetObject("textBox1.WordWrap")));
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// $this
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.nCpuNo);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.nCpuNo, 0);
			this.Controls.SetChildIndex(this.textBox1, 0);
			((System.ComponentModel.ISupportInitialize)(this.nCpuNo)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		// **************************************************************************
		// * 関数名：ControlInitialize	【一般】
		// * 機　能：デバイスコントロール初期化 
		// * 引　数：void
		// * 戻り値：void
		// * 作　成：2004.06.11
		// * 設　計：
		// **************************************************************************
		public override void ControlInitialize(string strGroup,
													ushort usModel,
													string strAddress)
		{
			Control ctl;
			ComboBox CB;
			
			ctl = ControlGet("ComboDeviceType");
			CB = (System.Windows.Forms.ComboBox)ctl;

			CB.Items.Clear();
			this.m_Tbl.Clear();

			// An unknown group leaves the combo and table empty, so DoDataExchange later fails.
			// m_Tbl is keyed by device code, not combo position, so the order items are added in
			// does not affect lookups.
			switch(strGroup){
				case "guidsystemdevice":
					CB.Items.Add("D");
					this.m_Tbl[0] = "D";
					break;
				case "guibitdevice":
					SetSeparator(".");
					CB.Items.Add("X");
					this.m_Tbl[128] = "X";
					CB.Items.Add("Y");
					this.m_Tbl[129] = "Y";
					CB.Items.Add("I");
					this.m_Tbl[130] = "I";
					CB.Items.Add("E");
					this.m_Tbl[132] = "E";
					CB.Items.Add("M");
					this.m_Tbl[131] = "M";
					CB.Items.Add("L");
					this.m_Tbl[136] = "L";
					CB.Items.Add("TU");
					this.m_Tbl[224] = "TU";
					CB.Items.Add("CU");
					this.m_Tbl[226] = "CU";
					CB.Items.Add("D");
					this.m_Tbl[0] = "D";
					CB.Items.Add("B");
					this.m_Tbl[4] = "B";
					CB.Items.Add("F");
					this.m_Tbl[6] = "F";
					CB.Items.Add("R");
					this.m_Tbl[3] = "R";
					CB.Items.Add("Z");
					this.m_Tbl[1] = "Z";
					CB.Items.Add("W");
					this.m_Tbl[2] = "W";

					// Extra types are offered only when the YOK_LETH_SPECIAL_DEVICE setting reads
					// exactly "1".
					if( m_api["YOK_LETH_SPECIAL_DEVICE"].ToString()=="1") {
						CB.Items.Add("INF4");
						this.m_Tbl[5] = "INF4";
					}
					break;
				case "guiworddevice":
					CB.Items.Add("D");
					this.m_Tbl[0] = "D";
					CB.Items.Add("B");
					this.m_Tbl[4] = "B";
					CB.Items.Add("F");
					this.m_Tbl[6] = "F";
					CB.Items.Add("R");
					this.m_Tbl[3] = "R";
					CB.Items.Add("Z");
					this.m_Tbl[1] = "Z";
					CB.Items.Add("W");
					this.m_Tbl[2] = "W";
					CB.Items.Add("TP");
					this.m_Tbl[96] = "TP";
					CB.Items.Add("TI");
					this.m_Tbl[109] = "TI";
					CB.Items.Add("TS");
					this.m_Tbl[99] = "TS";
					CB.Items.Add("CP");
					this.m_Tbl[97] = "CP";
					CB.Items.Add("CI");
					this.m_Tbl[110] = "CI";
					CB.Items.Add("CS");
					this.m_Tbl[100] = "CS";
					CB.Items.Add("X");
					this.m_Tbl[128] = "X";
					CB.Items.Add("Y");
					this.m_Tbl[129] = "Y";
					CB.Items.Add("I");
					this.m_Tbl[130] = "I";
					CB.Items.Add("E");
					this.m_Tbl[132] = "E";
					CB.Items.Add("M");
					this.m_Tbl[131] = "M";
					CB.Items.Add("L");
					this.m_Tbl[136] = "L";

					if( m_api["YOK_LETH_SPECIAL_DEVICE"].ToString() == "1") {
						CB.Items.Add("SW");
						this.m_Tbl[101] = "SW";
						CB.Items.Add("INF1");
						this.m_Tbl[102] = "INF1";
						CB.Items.Add("INF2");
						this.m_Tbl[106] = "INF2";
						CB.Items.Add("INF3");
						this.m_Tbl[107] = "INF3";
						CB.Items.Add("INF4");
						this.m_Tbl[5] = "INF4";
						CB.Items.Add("INF5");
						this.m_Tbl[108] = "INF5";
						CB.Items.Add("PRI");
						this.m_Tbl[103] = "PRI";
						CB.Items.Add("ULR");
						this.m_Tbl[104] = "ULR";
						CB.Items.Add("ERH");
						this.m_Tbl[105] = "ERH";
					}
					break;
			}
		}
		public override uint DoDataExchange(bool bSave)
		{
			if (m_Tbl.Count == 0) return uint.MaxValue;
			UInt16 Model = Convert.ToUInt16(m_api["dev,model"]);

			// textBox1 must start with a digit and parse as an int; otherwise focus returns there
			// and the exchange fails.
			if ((nCpuNo_Check(textBox1.Text)==false)||(textBox1.Text=="")){
				textBox1.Focus();
				return uint.MaxValue; }
			// A typed number outside the spinner's range, such as 7, is refused here while the
			// spinner still holds its last valid value.
			if((nCpuNo.Minimum > nNowCpuNo) || (nCpuNo.Maximum < nNowCpuNo)){
				textBox1.Text = nNowCpuNo.ToString();
				textBox1.Focus();
				return uint.MaxValue;
			}

			// -------------------------------
			// * セーブ要求
			// -------------------------------
			if(bSave){
				//CpuNo追加
				string tmp = string.Format("{0}",nCpuNo.Value) + 
							ComboDeviceType.Text +
							EditAddress.Text; 
			

				uint	dwRetVal;
				bool	isBitDevice = false;
				if(this.Group == "guibitdevice"){
					isBitDevice = true;
				}

				byte[] item=null;
				// With CPU 2, type D and address 100 the joined text is "2D100"; it is parsed and
				// formatted back so m_api's normalised form is stored, and if either step fails
				// nothing is stored and the method ends with uint.MaxValue.
				dwRetVal = m_api.StringToDeviceItem(Model, tmp, out item, isBitDevice);
				if(dwRetVal == 0){
					dwRetVal = m_api.DeviceItemToString(Model, item, out tmp, isBitDevice);
					if(dwRetVal == 0){
						m_api["dev,address"] = tmp;
						return 0;
					}
				}
			}
			// -------------------------------
			// * ロード要求
			// -------------------------------
			else{		// DDXLoad
				string	tmp;
				tmp = (string)m_api["dev,address"];

				bool isBitDevice = false;
				if(this.Group == "guibitdevice"){
					isBitDevice = true;
				}

				byte[] item2;
				if(m_api.StringToDeviceItem(Model, tmp, out item2, isBitDevice) == 0){
					ushort wDevice;	// コードに変換されたデバイス

					int nFind = 0;
					// A leading 1–4 is taken as a CPU prefix and skipped when cutting out the
					// address: for "2D100" with type "D" the substring starts at 1 + 1 and yields
					// "100".
					if( tmp[0] >= '1' && tmp[0] <= '4'){
						nFind = 1;
					}

					// Byte 2 of the item is the device code looked up in m_Tbl; byte 3 is shown in
					// the spinner plus one, so 0 there displays as 1.
					wDevice = item2[2]; 
					//CpuNo追加
					ushort cpuNo = item2[3];
					string stDevice;

					// A code missing from this group's table gives null and drops through to the
					// default address.
					stDevice = (string)m_Tbl[(int)wDevice];
					if( stDevice != ""  &&  stDevice != null ){
						ComboDeviceType.Text = stDevice;
						EditAddress.Text = tmp.Substring(stDevice.Length+nFind);
						nCpuNo.Value = cpuNo+1;
						return 0;
					}
				}

				// ここまで来たらデフォルト値をロード
				byte bType;
				// The group picks the default kind passed to GetDefaultAddress: 0 for system, 1
				// for bit, 2 for any other group.
				if(this.Group == "guidsystemdevice"){
					bType = 0;
				}
				else if(this.Group == "guibitdevice"){
					bType = 1;
				}
				else{
					bType = 2;
				}

				m_api.GetDefaultAddress(Model, bType, out item2);
				m_api.DeviceItemToString(Model, item2, out tmp, isBitDevice);
				m_api["dev,address"] = tmp;
				// Load runs again with the default just stored in "dev,address", and its result
				// becomes this call's result.
				return DoDataExchange(bSave);
			}
			return uint.MaxValue;
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			if ((nCpuNo_Check(textBox1.Text)==false)||(textBox1.Text=="")){
				textBox1.Focus();
				return;
			}
			else{
				// Convert cannot fail here because nCpuNo_Check has already parsed the text.
				int NoWk = Convert.ToInt32(textBox1.Text);
				nNowCpuNo = NoWk;
				// nNowCpuNo follows every typed number, but the spinner moves only when the number
				// lies within its Minimum and Maximum.
				if (NoWk <= nCpuNo.Maximum && NoWk >= nCpuNo.Minimum){
					nCpuNo.Value = NoWk; 
				}
				return;
			}
		}

		private void nCpuNo_ValueChanged(object sender, System.EventArgs e)
		{
			// Writing new text raises TextChanged, which stores the same number in nNowCpuNo, so
			// both stay in step after a spin.
			textBox1.Text=nCpuNo.Value.ToString();
		}
		/// <summary>
		/// Passes text that starts with a digit and reads as a whole number.
		/// </summary>
		private bool nCpuNo_Check(string stCpuNo)
		{
			bool flag = false;
			int NoWk;
			string[] stCtrl = {"0","1","2","3","4","5","6","7","8","9", null};
			for(int i = 0; stCtrl[i] != null; i++)
			{
				// Only the first character is tested, so "-3" and " 3" fail although they parse,
				// and an empty string fails because it starts with no digit.
				flag = stCpuNo.StartsWith (stCtrl[i]);
				if(flag == true)
					break;
			}
			// Digit-led text too large for an int, such as "99999999999", still fails at TryParse.
			return flag && int.TryParse(stCpuNo, out NoWk);
		}
	}
}
