/*
 * Adds an element-count spinner from 1 to ushort.MaxValue below the base row and makes the control
 * taller to hold it. ArrayCnt reads the spinner as a ushort.
 */
using System.Windows.Forms;

namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// TagEntryControl of an array tag: also its element count.
	/// </summary>
	public class TagEntryControl_Array : TagEntryControl
	{
		private NumericUpDown udArrayCnt;

		public TagEntryControl_Array()
		{
			udArrayCnt = new NumericUpDown();
			udArrayCnt.Name = "udArrayCnt";
			udArrayCnt.Minimum = 1;
			udArrayCnt.Maximum = ushort.MaxValue;
			udArrayCnt.SetBounds(8, 36, 120, 21);
			Controls.Add(udArrayCnt);
			Height = 64;
		}

		public ushort ArrayCnt
		{
			get { return (ushort)udArrayCnt.Value; }
			set { udArrayCnt.Value = value; }
		}

		/// <summary>
		/// Builds the same DeviceInput, owned by this array control.
		/// </summary>
		protected override DeviceInput NewDeviceInput(bool bBit)
		{
			return new DeviceInput(this, bBit);
		}
	}
}
