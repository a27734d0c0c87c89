/*
 * Chooses the settings control for each GUI group of this driver and reads the driver's display
 * name and maker name from string resources. NewGUI builds a control for a known group and hands
 * it this driver's API set and its group key. GetPropertySummary reuses NewGUI for two fixed
 * summary keys, building a control only to ask it for its summary. The name lookups each create a
 * new ResourceManager whose base name comes from the runtime type's namespace.
 */
#region -- Using Directives --
using System;
using System.Text;
using System.Resources;

using BradeVel.BaseClasses.EditDriver;
#endregion

namespace BradeVel.Drivers.SIES7SIO
{
    public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
    {
        //////////////////////////////////////////////////////////////////////////
        // Constructor
        //////////////////////////////////////////////////////////////////////////
        #region -- Constructor --
       public DriverProperty() : base()  {       }
        #endregion

        //////////////////////////////////////////////////////////////////////////
        // overloading IDriverProperty Method
        //////////////////////////////////////////////////////////////////////////
        #region -- overloading IDriverProperty Method --
        // Properties 
        public override IDriverControl NewGUI(UInt32 DriverID, String Group)
        {
            // The three device groups all share DeviceControl. An unknown group leaves driver null
            // and returns before the casts, so the casts only run on a created control, and each
            // of them must derive from DriverControl.
            IDriverControl driver = null;

            // Sub driver
            if (Group == "guiportsio")
                driver = new PortSIOControl();
            else if (Group == "guimachinesio")
                driver = new MachineSIOControl();
            else if (Group == "guibitdevice")
                driver = new DeviceControl();
            else if (Group == "guiworddevice")
                driver = new DeviceControl();
            else if (Group == "guidsystemdevice")
                driver = new DeviceControl();
            // Error check
            if (driver == null)
                return null;
            ((DriverControl)driver).DriverAPIs = DriverAPIs(DriverID);
            ((DriverControl)driver).Group = Group;

            // Success
            return driver;
        }

		//////////////////////////////////////////////////////////////////////////
		// Query method. 
		//////////////////////////////////////////////////////////////////////////
		#region -- Query method  --
		public override UInt32 InQuiry(UInt32 DriverID, String Key)
		{
			// This adds nothing to the base lookup; it only delegates.
			return base.InQuiry(DriverID,Key);
		}
		#endregion

		//////////////////////////////////////////////////////////////////////////
		// Property summary method. 
		//////////////////////////////////////////////////////////////////////////
		#region -- Property summary --
		public override Object GetPropertySummary(UInt32 DriverID, String strKey)
		{
			// Only the two keys below produce a summary; any other key, including an unknown one,
			// leaves driver null and returns null.
			DriverControl driver = null;

			switch(strKey)
			{
				case "[node,summary]" :
					driver = NewGUI(DriverID, "guimachinesio") as DriverControl;
					break;

				// For example, "[sio,summary]" calls NewGUI with "guiportsio", which gives a
				// PortSIOControl wired with this DriverID, and its GetSummary result is returned.
				case "[sio,summary]" :
					driver = NewGUI(DriverID, "guiportsio") as DriverControl;
					break;
			}
			
			// Error check
			if (driver == null)
				return null;

			// Success
			return driver.GetSummary();			
		}
		#endregion
        #endregion

        //////////////////////////////////////////////////////////////////////////
        // overloading IDriverInformation Method
        //////////////////////////////////////////////////////////////////////////
        #region -- overloading IDriverInformation Method --
        // Driver Information
        public override Object GetPropertyName(UInt32 DriverID)
        {
            // GetType() is the runtime type, so the base name follows its namespace, e.g.
            // "BradeVel.Drivers.SIES7SIO.String". That resource must exist in the executing
            // assembly.
            String strResource = String.Format("{0}.String", this.GetType().Namespace);
            ResourceManager rm = new System.Resources.ResourceManager(strResource, System.Reflection.Assembly.GetExecutingAssembly());

            // ResourceManager.GetString returns null when the key is absent, so the name can be
            // null.
            return (rm.GetString("Name"));
        }

        public override Object GetPropertyMakerName(UInt32 DriverID)
        {
            // This is the same lookup as GetPropertyName but reads the MakerName key, again with a
            // fresh ResourceManager on every call.
            String strResource = String.Format("{0}.String", this.GetType().Namespace);
            ResourceManager rm = new System.Resources.ResourceManager(strResource, System.Reflection.Assembly.GetExecutingAssembly());

            return (rm.GetString("MakerName"));
        }
        #endregion
    }
}
