namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// PLC series: the low byte of the model ("dev,model").
	/// </summary>
	public enum PLC_SERIES : ushort
	{
		CS1 = 1,
		OMR_ETIP_EN_MODEL_NJ = 2,
		OMR_ETIP_EN_MODEL_CJ2 = 3
	}
}
