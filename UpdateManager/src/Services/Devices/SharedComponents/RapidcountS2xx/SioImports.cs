/*
 * Declares P/Invoke bindings to the native pcomm.dll serial library, together with its command
 * codes, return codes and setting constants. Each extern takes an integer port number and returns
 * an int. The enums give names to the numeric values exchanged through these calls.
 */
using System;
namespace UpdateManager.Services.Devices.SharedComponents.RapidcountS2xx {
public class SioImports
{
	// COMM Library Commands 
	public enum COMM_CMD
	{
		CMD_SEND_FORMAT2		= 0x00,
		CMD_UPDATE_APROM		= 0xA0,		
		CMD_UPDATE_CONFIG		= 0xA1, 
		CMD_READ_CONFIG 		= 0xA2,
		CMD_ERASE_ALL			= 0xA3,
		CMD_SYNC_PACKNO 		= 0xA4,
		CMD_GET_FWVER			= 0xA6,
		CMD_RUN_APROM			= 0xAB,
		CMD_RUN_LDROM			= 0xAC,
		CMD_RESET          		= 0xAD,
		CMD_CONNECT			= 0xAE,
		CMD_DISCONNECT			= 0xAF,
		CMD_GET_DEVICEID		= 0xB1,
		CMD_UPDATE_DATAFLASH	= 0xC3,
		CMD_WRITE_CHECKSUM		= 0xC9,
		CMD_GET_FLASHMODE		= 0xCA,
		CMD_ERASE_FLASHCHIP		= 0xD0,
		CMD_UPDATE_FLASHCHIP	= 0xD1,
		CMD_READ_FLASHCHIP		= 0xD2,
		CMD_GET_INFO			= 0xDA,
		CMD_RESEND_PACKET		= 0xFF
	} ;
	
	// ComPortCOMM Library return code 
	public enum SIO_CODES
	{
		/// <summary>
		/// Zero is SIO_OK and every listed failure is negative. The value -3 has no name, so it
		/// prints as a bare number.
		/// </summary>
		SIO_OK					= 0,
		SIO_BADPORT 			= -1,
		SIO_OUTCONTROL 			= -2,
		SIO_NODATA 				= -4,
		SIO_OPENFAIL 			= -5,
		SIO_RTS_BY_HW 			= -6,
		SIO_BADPARM 			= -7,
		SIO_WIN32FAIL 			= -8,
		SIO_BOARDNOTSUPPORT		= -9,
		SIO_FAIL 				= -10,
		SIO_ABORTWRITE 			= -11,
		SIO_WRITETIMEOUT 		= -12
	}

	// File Transfer return 
	public enum SIO_FILE_TRANSFEER_CODES
	{
		SIOFT_OK 				= 0,
		SIOFT_BADPORT			= -1,
		SIOFT_TIMEOUT 			= -2,
		SIOFT_ABORT 			= -3,
		SIOFT_FUNC 				= -4,
		SIOFT_FOPEN 			= -5,
		SIOFT_CANABORT 			= -6,
		SIOFT_PROTOCOL 			= -7,
		SIOFT_SKIP 				= -8,
		SIOFT_LACKRBUF 			= -9,
		SIOFT_WIN32FAIL 		= -10,
		SIOFT_BOARDNOTSUPPORT 	= -11
	}
	

	// baud rate index definition 
	public const int B115200 = 16;

	// mode field bit definition 
	public const int BIT_8 = 0x03;
	/// <summary>
	/// STOP_1 and P_NONE are zero, so the mode BIT_8 | STOP_1 | P_NONE evaluates to 0x03.
	/// </summary>
	public const int STOP_1 = 0x00;
	public const int P_NONE = 0x00;


	/// <summary>
	/// Without a path, pcomm.dll is found through the normal DLL search order at the first call. If
	/// the file is missing, that call throws DllNotFoundException.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pcomm.dll")] 
	public static extern int sio_open(int port);

	[System.Runtime.InteropServices.DllImport("pcomm.dll")] 
	public static extern int sio_ioctl(int port, int baud, int mode);

	[System.Runtime.InteropServices.DllImport("pcomm.dll")] 
	public static extern int sio_flush(int port, int func);

	[System.Runtime.InteropServices.DllImport("pcomm.dll")] 
	public static extern int sio_SetReadTimeouts(int port, UInt32 TotalTimeouts, UInt32 IntervalTimeouts);

	[System.Runtime.InteropServices.DllImport("pcomm.dll")] 
	public static extern int sio_close(int port);

	/// <summary>
	/// buf must point to at least len bytes of unmanaged memory, for example from
	/// Marshal.AllocHGlobal, that stays valid for the whole call. SetLastError lets
	/// Marshal.GetLastWin32Error read the error afterwards.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pcomm.dll",SetLastError=true)] 
	public static extern int sio_write(int port, IntPtr buf, int len);

	/// <summary>
	/// The same buffer rule applies: buf needs room for len bytes of unmanaged memory, and the last
	/// error can be read after the call.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pcomm.dll",SetLastError=true)] 
	public static extern int sio_read(int port, IntPtr buf, int len);
}
}
