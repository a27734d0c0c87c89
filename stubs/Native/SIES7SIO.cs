// Stand-in for the SIES7SIO native driver module: its defaults and device areas.
namespace BradeVel.NativeModules
{
	public partial class NativeDriver
	{
		private static void SIES7SIO(NativeDriver driver)
		{
			driver.Page("guiportsio", "[sio],siotype=1", "[sio],speed=0192", "[sio],length=2", "[sio],parity=2",
				"[sio],stop=1", "[sio],flow=1", "[sio],timeout=3", "[sio],retry=2", "[sio],txwait=0");
			driver.Page("guimachinesio", "[node],EnableBCC=1", "[node],model=0");
			// Inputs, outputs and flags by byte and bit; data words; the system status words.
			driver.AddArea(1, "I", "bw", 5, 10, 1);
			driver.AddArea(2, "Q", "bw", 5, 10, 1);
			driver.AddArea(3, "M", "bw", 5, 10, 1);
			driver.AddArea(4, "DW", "w", 5, 10, 0);
			driver.AddArea(5, "SW", "s", 3, 10, 0);
		}
	}
}
