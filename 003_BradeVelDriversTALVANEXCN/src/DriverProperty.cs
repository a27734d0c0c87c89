/*
 * Maps a group string from the driver editor to one of this driver's settings panels and wires the
 * new panel to the driver's API and to that group. It also serves summaries, plus the driver's
 * display name and maker name. GetPropertySummary reuses NewGUI to build a panel only to read its
 * summary. The name methods read strings from a resource set named after this class's namespace
 * plus ".String".
 */
using System;
using System.Reflection;
using System.Resources;

namespace BradeVel.Drivers.TALVANEX_CN
{
	public class DriverProperty  : BradeVel.BaseClasses.EditDriver.DriverProperty
	{
		public DriverProperty()
		{
		}
		public override BradeVel.BaseClasses.EditDriver.IDriverControl NewGUI(UInt32 DriverID,String Group)
		{
			BradeVel.BaseClasses.EditDriver.IDriverControl gui = null;
			// The three device groups share one DeviceControl type; any other group leaves gui
			// null, and the method returns null before the API is set.
			if(Group == "guiportsio")
			{
				// io type
				gui = new PortSIOControl();
			}
			else if(Group=="guimachinesio")
			{
				// machine
				gui = new BradeVel.Drivers.TALVANEX_CN.MachineControl();
			}
			else if(Group=="guibitdevice")
			{
				gui = new DeviceControl();
			}
			else if(Group=="guiworddevice")
			{
				gui = new DeviceControl();
			}
			else if(Group=="guidsystemdevice")
			{
				gui = new DeviceControl();
			}
			// The casts below require every panel built here to derive from DriverControl, so a
			// panel added for a new group must too, or the cast throws InvalidCastException.
			if(gui == null)
			{
				return null;
			}
			// ドライバAPIを設定
			((BradeVel.BaseClasses.EditDriver.DriverControl)gui).DriverAPIs = this.DriverAPIs(DriverID);
			// 左ビュー項目文字列を設定
			((BradeVel.BaseClasses.EditDriver.DriverControl)gui).Group = Group;
   			return gui;
		}
		public override UInt32 InQuiry( UInt32 DriverID,String Key)
		{
			return base.InQuiry(DriverID,Key);
		}
		public override Object GetPropertySummary(UInt32 DriverID ,String strKey)
		{
			BradeVel.BaseClasses.EditDriver.DriverControl gui = null;
			// Only the node and sio summary keys are handled; any other key leaves gui null and
			// yields null, as does a panel that the as-cast cannot turn into a DriverControl.
			switch(strKey)
			{
				case "[node,summary]":{	// 機種サマリー
					gui = NewGUI(DriverID,"guimachinesio") as BradeVel.BaseClasses.EditDriver.DriverControl;
					break;
				}
				case "[sio,summary]":{	// 通信パラメータサマリー
					gui = NewGUI(DriverID,"guiportsio") as BradeVel.BaseClasses.EditDriver.DriverControl;
					break;
				}
			}
			if(gui==null)
			{
				return null;
			}
			return gui.GetSummary();

		}

		public override Object GetPropertyName(UInt32 DriverID)
		{
			// For this namespace the base name becomes "BradeVel.Drivers.TALVANEX_CN.String",
			// looked up in this assembly; DriverID plays no part.
			String strType = String.Format("{0}.String",this.GetType().Namespace);
			ResourceManager rec = new ResourceManager(strType,System.Reflection.Assembly.GetExecutingAssembly());
			return rec.GetString("Name");
		}

		public override Object GetPropertyMakerName(UInt32 DriverID)
		{
			String strType = String.Format("{0}.String",this.GetType().Namespace);
			// Same resource set as GetPropertyName, read under the MakerName key; a new
			// ResourceManager is built on each call.
			ResourceManager rec = new ResourceManager(strType,System.Reflection.Assembly.GetExecutingAssembly());
			return rec.GetString("MakerName");
		}
	}

}
