namespace AgrDrv.jalrilia.terminal
{
	/// <summary>
	/// Result of a terminal operation. FNCloseCheckEx reports anything but SUCCESS as result 67.
	/// </summary>
	enum RCode
	{
		SUCCESS,
		ERROR
	}
}
