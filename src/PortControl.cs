/*
 * A LAN port settings panel built on PortLANControl. After the designer setup it sets the base
 * class's TcpMode. It then moves the base class's default button to the panel's bottom-right
 * corner and wires its click to restore default values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.YOK_LETH
{
	/// <summary>
	/// PortControl の概要の説明です。
	/// </summary>
	public class PortControl : PortLANControl
	{
		private System.ComponentModel.IContainer components;

		// ************************************************************************
		// * 関数名：PortControl
		// * 機　能：コンストラクタ処理
		// * 引　数：なし
		// * 戻り値：なし
		// * 作成日：
		// ************************************************************************
		public PortControl()
		{
			System.Drawing.Point DefaultBtnDiff;

			Point pos;		// 位置

			// **********************************************
			// * TCP/IPのコントロールのサイズ/位置調整
			// **********************************************
			InitializeComponent();
			// Controls owned by the base class are fetched by name; the cast throws if a name
			// resolves to a control of another type.
			Label Lbl1 = (Label)ControlGet("label2");
			Label Lbl2 = (Label)ControlGet("label9");
			pos = Lbl1.Location;
			DefaultBtnDiff = Lbl2.Location;
			DefaultBtnDiff.X	-= pos.X;
			DefaultBtnDiff.Y	-= pos.Y;

			TcpMode = PortLANControl.enMode.modeTCPIP_ACT;

			Button DefaultBtn = (Button)ControlGet("bnDefault");
			DefaultBtn.Click += new System.EventHandler(this.bnDefault_Click);
			Size ParentSize = Size;

			// The button's right and bottom edges meet the panel's edges: a 400×300 panel with a
			// 75×23 button puts it at (325, 277).
			pos.X = ParentSize.Width - DefaultBtn.Size.Width;
			pos.Y = Size.Height - DefaultBtn.Size.Height;
			DefaultBtn.Location = pos;
			// **********************************************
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PortControl));
			//
			// $this
			//
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PortControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion

		private void bnDefault_Click(object sender, System.EventArgs e)
		{
			// Passes true to the base class's default-value routine.
			SetDefaultValue(true);
		}
	}
}
