using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.YOK_LETH
{
	/// <summary>
	/// DriverProperty の概要の説明です。
	/// </summary>
	public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
	{
		// ************************************************************************
		// * 関数名：DriverProperty
		// * 機　能：コンストラクタ処理
		// * 引　数：void
		// * 戻り値：DriverProperty()	このクラスのポインタ
		// * 作成日：
		// ************************************************************************
		public DriverProperty()
		{
		}

		// **************************************************************************
		// * 関数名：NewGUI
		// * 機　能：NewGUI()
		// * 引　数：void
		// * 戻り値：IDriverControl* NewGUI()
		// * 作　成：2004.06.14
		// **************************************************************************
		// 生成するGUIを選択
		public override IDriverControl NewGUI(uint DriverID, string Group)
		{
			// Only the five groups below get a control; any other group returns null before
			// DriverAPIs and Group are set.
			IDriverControl iCtrl = null;

			if(Group == "guiportlan"){
				iCtrl = new PortControl();
			}
			else if(Group == "guimachinelan"){
				iCtrl = new MachineControl();
			}
			else if(Group == "guibitdevice"){
				iCtrl = new DeviceControl();
			}
			else if(Group == "guiworddevice"){
				iCtrl = new DeviceControl();
			}
			else if(Group == "guidsystemdevice"){
				iCtrl = new DeviceControl();
			}

			if(iCtrl == null){
				return null;
			}

			((DriverControl)iCtrl).DriverAPIs = DriverAPIs(DriverID);
			((DriverControl)iCtrl).Group = Group;

			return iCtrl;
		}

		// **************************************************************************
		// * 関数名：InQuiry	【一般】
		// * 機　能：プロパティを追加するか問合せ 
		// * 引　数：uint DriverID				ドライバID
		// * 　　　　string Key					キー名
		// * 戻り値：uint						エラーコード
		// **************************************************************************
		public override uint InQuiry(uint DriverID, string Key)
		{
			return base.InQuiry(DriverID, Key);	// 親のInQuiryを呼び出す
		}

		// **************************************************************************
		// * 関数名：GetPropertySummary	【一般】
		// * 機　能：プロパティ概要取得 
		// * 引　数：uint DriverID	ドライバID
		// * 　　　　string strKey	Key名
		// * 戻り値：object			Propertyで行わせたい処理に応じて、型を返します。
		// **************************************************************************
		public override object GetPropertySummary(uint DriverID, string strKey)
		{
			DriverControl pCtrl = null;

			// A key NewGUI does not map, and "[driver,summary]", leaves pCtrl null, so this method
			// returns null for it.
			switch(strKey){
				case "[node,summary]":			// ノード情報
					pCtrl = (DriverControl)NewGUI(DriverID, "guimachinelan");
					break;
				case "[lan,summary]":			// LAN情報
					pCtrl = (DriverControl)NewGUI(DriverID, "guiportlan");
					break;
				case "[sio,summary]":			// SIO情報
					pCtrl = (DriverControl)NewGUI(DriverID, "guiportsio");
					break;
				case "[gmu,summary]":			// GMU情報
					pCtrl = (DriverControl)NewGUI(DriverID, "guiportgmu");
					break;
				case "[usb,summary]":			// USB情報
					pCtrl = (DriverControl)NewGUI(DriverID, "guiportusb");
					break;
				case "[driver,summary]":		// ドライバ概要情報
					break;
			}

			if(pCtrl == null){
				return null;
			}

			return pCtrl.GetSummary();
		}

		// **************************************************************************
		// * 関数名：GetPropertyName	【一般】
		// * 機　能：プロパティ名を取得 
		// * 引　数：uint DriverID			ドライバID
		// * 戻り値：object					Propertyで行わせたい処理に応じて、型を返します。
		// **************************************************************************
		public override object GetPropertyName(uint DriverID)
		{
			// The table name is the namespace plus ".String", here
			// "BradeVel.Drivers.YOK_LETH.String", so moving the class to another namespace breaks
			// the lookup.
			string FileName = String.Format("{0}.String", GetType().Namespace);	// 文字列テーブルのファイル名作成
			ResourceManager rm = new ResourceManager(FileName, Assembly.GetExecutingAssembly());
			string name;

			// Every DriverID falls to default, so all IDs get the same name.
			switch(DriverID){
				default:
					name = rm.GetString("Name");
					break;
			}

			return name;
		}

		// **************************************************************************
		// * 関数名：GetPropertyMakerName	【一般】
		// * 機　能：メーカ名を取得 
		// * 引　数：uint DriverID			ドライバID
		// * 戻り値：object					Propertyで行わせたい処理に応じて、型を返します。
		// **************************************************************************
		public override object GetPropertyMakerName(uint DriverID)
		{
			string FileName = String.Format("{0}.String", GetType().Namespace);	// 文字列テーブルのファイル名作成
			ResourceManager rm = new ResourceManager(FileName, Assembly.GetExecutingAssembly());

			string makerName = rm.GetString("MakerName");
		
			return makerName;
		}
	}
}
