// Stand-in for the TALVANEX_CN native driver module: its defaults and device areas.
namespace BradeVel.NativeModules
{
	public partial class NativeDriver
	{
		private static void TALVANEX_CN(NativeDriver driver)
		{
			driver.Page("guiportsio", "[sio],siotype=1", "[sio],speed=0096", "[sio],length=1", "[sio],parity=2",
				"[sio],stop=1", "[sio],flow=1", "[sio],timeout=3", "[sio],retry=2", "[sio],txwait=0");
			driver.Page("guimachinesio", "[node],model=00", "[node],UnitNo=1");
			// No prefix ("...") on every model but CPT20A (17), the signal areas 1S..7S on models 0
			// to 6 and 21, the channels 1CH..20CH on CPT20A: 4-digit addresses, one bit digit.
			driver.AddArea(0, "...", "bws", 4, 10, 1, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 18, 19, 20, 21);
			for (ushort i = 1; i <= 7; i++)
			{
				driver.AddArea(i, i + "S", "bws", 4, 10, 1, 0, 1, 2, 3, 4, 5, 6, 21);
			}
			for (ushort i = 1; i <= 20; i++)
			{
				driver.AddArea((ushort)(16 + i), i + "CH", "bws", 4, 10, 1, 17);
			}
		}
	}
}
