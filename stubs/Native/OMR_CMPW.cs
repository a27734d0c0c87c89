// Stand-in for the OMR_CMPW native driver module: its device areas.
namespace BradeVel.NativeModules
{
	public partial class NativeDriver
	{
		private static void OMR_CMPW(NativeDriver driver)
		{
			// The variable areas C0, C1, C3..CF, D0..D3 (code = the variable type) and A (code 0x0A),
			// in the bit and word groups: 4 hex digits of address, 2 bit digits.
			foreach (ushort code in new ushort[] { 0xC0, 0xC1, 0xC3, 0xC4, 0xC5, 0xC6, 0xC7, 0xC8, 0xC9, 0xCA, 0xCB, 0xCC, 0xCD, 0xCE, 0xCF, 0xD0, 0xD1, 0xD2, 0xD3, 0x0A })
			{
				driver.AddArea(code, code.ToString("X"), "bw", 4, 16, 2);
			}
		}
	}
}
