using System;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.OMR_ETIP
{
    namespace TagDataEnhanced
    {
        /// <summary>
        /// This class contains the definition for all common variables
        /// and TagData specific to the OMR_ETIP Driver.
        /// </summary>
        public class OMR_ETIP_DriverTagData : DriverTagData
        {
            /// <summary>
            /// Class Constructor, which defines the call
            /// to be made for creating a new OMR_ETIP_TagFile object.
            /// </summary>
            /// <param name="MyPlcCode">PLC Driver Specific Code</param>
            /// <param name="UseUnicode">true if strings are Unicode, false otherwise</param>
            /// <param name="dp">OMR_ETIP Driver Properties</param>
            public OMR_ETIP_DriverTagData(UInt32 MyPlcCode, bool UseUnicode, DriverProperty dp)
                : base(MyPlcCode, UseUnicode, dp)
            {
            }

            /// <summary>
            /// A function that returns the OMR_ETIP Specific TagFile Object.
            /// </summary>
            /// <returns>OMR_ETIP_TagFile Object</returns>
            public override TagFile NewTagFileHelper()
            {
                // Each call returns a new tag file that carries this driver's Unicode setting, so
                // names are checked with the same rule.
                return new OMR_ETIP_TagFile(this._UseUnicode);
            }
        }
    }
}
