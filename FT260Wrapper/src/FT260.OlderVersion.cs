/*
 * Drives a UART channel on an FT260 device through P/Invoke calls into a native library. InitUART
 * opens the first device that matches fixed vendor and product IDs, configures it, and stores the
 * native handle and the read-back baud rate in fields. WriteUart, ReadUART, ResetUART and
 * CloseUART all use that stored handle, so InitUART has to succeed before any of them is called.
 * Messages travel as ASCII text ending in a carriage return: WriteUart appends the carriage
 * return, and ReadUART polls the receive queue and collects text until it sees one.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;
using System.Threading;
using NLog;


namespace FT260Wrapper
{
    /// <summary>
    /// Implements functionality of FT260 board
    /// </summary> 
    public class FT260
    {
        #region FT260 Definitions

        #region Enums

        /* FT260 GPIOA function select */
        public enum FT260_GPIOA_Pin
        {
            /// <summary>
            /// The values are set explicitly because the enum is passed to
            /// FT260_SelectGpioAFunction as a plain integer.
            /// </summary>
            FT260_GPIOA_GPIO = 0,         /* plain GPIO */
            FT260_GPIOA_TX_ACTIVE = 3,    /* TX active signal for RS485 */
            FT260_GPIOA_TX_LED = 4,       /* TX LED */
        };

        /// <summary>
        /// The values count up from 0 in declaration order, so reordering members would change the
        /// number each code maps to.
        /// </summary>
        public enum FT260_STATUS
        {
            FT260_OK = 0,
            FT260_INVALID_HANDLE,
            FT260_DEVICE_NOT_FOUND,
            FT260_DEVICE_NOT_OPENED,
            FT260_DEVICE_OPEN_FAIL,
            FT260_DEVICE_CLOSE_FAIL,
            FT260_INCORRECT_INTERFACE,
            FT260_INCORRECT_CHIP_MODE,
            FT260_DEVICE_MANAGER_ERROR,
            FT260_IO_ERROR,
            FT260_INVALID_PARAMETER,
            FT260_NULL_BUFFER_POINTER,
            FT260_BUFFER_SIZE_ERROR,
            FT260_UART_SET_FAIL,
            FT260_RX_NO_DATA,
            FT260_GPIO_WRONG_DIRECTION,
            FT260_INVALID_DEVICE,
            FT260_OTHER_ERROR
        };

        /// <summary>
        /// The implicit values are 0 to 4 in declaration order, and InitUART passes XON_XOFF, which
        /// is 3.
        /// </summary>
        public enum FT260_UART_Mode
        {
            FT260_UART_OFF,
            FT260_UART_RTS_CTS_MODE,
            FT260_UART_DTR_DSR_MODE,
            FT260_UART_XON_XOFF_MODE,      /* Decoded in firmware, not transparent to hardware */
            FT260_UART_NO_FLOW_CTRL_MODE
        };

        public enum FT260_Data_Bit
        {
            FT260_DATA_BIT_7 = 7,
            FT260_DATA_BIT_8 = 8
        };

        /// <summary>
        /// One stop bit maps to 0 and two stop bits map to 2; no member has the value 1.
        /// </summary>
        public enum FT260_Stop_Bit
        {
            FT260_STOP_BITS_1,
            FT260_STOP_BITS_2 = 2
        };

        public enum FT260_Parity
        {
            FT260_PARITY_NONE,
            FT260_PARITY_ODD,
            FT260_PARITY_EVEN,
            FT260_PARITY_MARK,
            FT260_PARITY_SPACE
        };

        #endregion

        #region Structs

        /// <summary>
        /// The explicit offsets place baud_rate directly after the one-byte flow_ctrl, at offset 1
        /// with no padding, and put each following byte at offsets 5 to 8. FT260_UART_GetConfig
        /// fills this layout through its ref argument.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct UartConfig
        {
            [FieldOffset(0)]
            public byte flow_ctrl;
            [FieldOffset(1)]
            public uint baud_rate;
            [FieldOffset(5)]
            public byte data_bit;
            [FieldOffset(6)]
            public byte parity;
            [FieldOffset(7)]
            public byte stop_bit;
            [FieldOffset(8)]
            public byte breaking;
        }
        
        #endregion
        
        #endregion

        #region Constants
        
        /// <summary>
        /// Every LibFT260 import below shares this relative path, so the library is looked up under
        /// a Resources folder.
        /// </summary>
        private const String dllLink = "Resources\\LibFT260.dll";
        
        #endregion
        
        #region Fields

        /// <summary>
        /// Set by InitUART through FT260_OpenByVidPid and passed to every native call that follows.
        /// It is zero until then.
        /// </summary>
        private IntPtr handle;
        /// <summary>
        /// Holds the baud rate read back from the device, not the requested one. It is 0 when
        /// InitUART fails before FT260_UART_GetConfig runs.
        /// </summary>
        public uint baudRate;
        private NLog.Logger logger = LogManager.GetCurrentClassLogger();
        
        #endregion
        
        #region DLL Imports
        
        [DllImport(dllLink, EntryPoint = "_FT260_Open@8", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_Open(Int32 iDevice, ref IntPtr pFt260Handle);

        /// <summary>
        /// Each ushort is pushed as 4 bytes, which gives 4+4+4+4 = 16.
        /// </summary>
        [DllImport(dllLink, EntryPoint = "_FT260_OpenByVidPid@16", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_OpenByVidPid(ushort vid, ushort pid, uint deviceIndex, ref IntPtr pFt260Handle);

        [DllImport(dllLink, EntryPoint = "_FT260_Close@4", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_Close(IntPtr pFt260Handle);

        /// <summary>
        /// InitUART calls this first but never uses the count it returns.
        /// </summary>
        [DllImport(dllLink, EntryPoint = "_FT260_CreateDeviceList@4", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_CreateDeviceList(ref uint devNum);

        [DllImport(dllLink, EntryPoint = "_FT260_UART_Init@4", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_Init(IntPtr ft260Handle);

        [DllImport(dllLink, EntryPoint = "_FT260_UART_Reset@4", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_Reset(IntPtr pFt260Handle);

        [DllImport(dllLink, EntryPoint = "_FT260_SelectGpioAFunction@8", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_SelectGpioAFunction(IntPtr ft260Handle, FT260_GPIOA_Pin gpioAFunction);
        
        [DllImport(dllLink, EntryPoint = "_FT260_UART_SetBaudRate@8", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_SetBaudRate(IntPtr ft260Handle, uint baudRate);

        [DllImport(dllLink, EntryPoint = "_FT260_UART_SetDataCharacteristics@16", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_SetDataCharacteristics(IntPtr ft260Handle, FT260_Data_Bit dataBits, FT260_Stop_Bit stopBits, FT260_Parity parity);

        [DllImport(dllLink, EntryPoint = "_FT260_UART_SetBreakOff@4", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_SetBreakOff(IntPtr ft260Handle);

        [DllImport(dllLink, EntryPoint = "_FT260_UART_SetFlowControl@8", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_SetFlowControl(IntPtr ft260Handle, FT260_UART_Mode flowControl);

        [DllImport(dllLink, EntryPoint = "_FT260_UART_GetConfig@8", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_GetConfig(IntPtr ft260Handle, ref UartConfig pUartConfig);

        /// <summary>
        /// The buffer length and the number of bytes requested are separate arguments, and the
        /// number actually read comes back through the ref argument.
        /// </summary>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_Read@20", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_Read(IntPtr ft260Handle, IntPtr lpBuffer, uint dwBufferLength, uint dwBytesToRead, ref uint lpdwBytesReturned);

        [DllImport(dllLink, EntryPoint = "_FT260_UART_Write@20", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_Write(IntPtr ft260Handle, IntPtr lpBuffer, uint dwBufferLength, uint dwBytesToWrite, ref uint lpdwBytesWritten);

        /// <summary>
        /// ReadUART sizes its read buffer from the byte count returned here.
        /// </summary>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_GetQueueStatus@8", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern FT260_STATUS FT260_UART_GetQueueStatus(IntPtr ft260Handle, ref uint bytesInBuffer);
        
        /// <summary>
        /// The C runtime memset zeroes ReadUART's unmanaged buffer so that the string conversion
        /// finds a terminating zero.
        /// </summary>
        [DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr MemSet(IntPtr dest, int c, IntPtr count);
        
        #endregion
        
        #region Public Methods

        /// <summary>
        /// Initializes the UART channel
        /// </summary>
        /// <param name="baud">Baudrate used for the communication</param>
        /// <returns>FT260_OK, or the status of the first call that failed; the calls after it are not made</returns>
        public FT260_STATUS InitUART(uint baud)
        {
            // This only receives the device count, which is never checked.
            uint numDevices = 0;
            // Clears any handle left from an earlier call before the open is attempted.
            handle = new IntPtr(0);
            // The config starts zeroed, so baudRate ends up 0 whenever FT260_UART_GetConfig is
            // skipped.
            UartConfig conf = new UartConfig();
            conf.baud_rate = 0;
            conf.stop_bit = 0;
            conf.data_bit = 0;
            conf.flow_ctrl = 0;
            conf.breaking = 0;
            conf.parity = 0;

            // Each call runs only if every earlier one returned OK, so status holds the first
            // failure. For example, if SetBaudRate fails, the data characteristics, break and
            // config calls are all skipped.
            FT260_STATUS status = FT260_CreateDeviceList(ref numDevices);
            if (status == FT260_STATUS.FT260_OK) status = FT260_OpenByVidPid(0x403, 0x6030, 0, ref handle);
            
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_Init(handle);
            if (status == FT260_STATUS.FT260_OK) status = FT260_SelectGpioAFunction(handle, FT260_GPIOA_Pin.FT260_GPIOA_TX_ACTIVE); //pin 1 will act as a write/read switch for a driver
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_SetFlowControl(handle, FT260_UART_Mode.FT260_UART_XON_XOFF_MODE);
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_SetBaudRate(handle, baud);
            // Sets 8 data bits, 1 stop bit and no parity.
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_SetDataCharacteristics(handle, FT260_Data_Bit.FT260_DATA_BIT_8, FT260_Stop_Bit.FT260_STOP_BITS_1, FT260_Parity.FT260_PARITY_NONE);
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_SetBreakOff(handle);

            // Reads the configuration back so that baudRate reflects what the device reports.
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_GetConfig(handle, ref conf);
            // This line runs even after a failure, in which case conf is still all zeros.
            baudRate = conf.baud_rate;
            return status;
        }

        /// <summary>
        /// Sends a message to FT260
        /// </summary>
        /// <param name="message">The message that should be send</param>
        /// <returns>true if the device took the message</returns>
        public bool WriteUart(String message)
        {
            // The message is logged before the carriage return is appended.
            logger.Trace("WriteUART: " + message);
            // ReadUART treats a carriage return as the end of a message, so every write ends with
            // one.
            message += '\r';
            // Encoding.ASCII replaces any character above 0x7F with '?'.
            byte[] bytes = Encoding.ASCII.GetBytes(message);

            uint bytesWritten = 0;
            uint lenBuffer = (uint)bytes.Length;
            uint lenToWrite = (uint)bytes.Length;
            // The buffer is freed in the finally block on every return path, including the
            // exception returns.
            IntPtr lpBuffer = Marshal.AllocHGlobal(bytes.Length);
            try
            {
                // Copy the array to unmanaged memory.
                Marshal.Copy(bytes, 0, lpBuffer, bytes.Length);

                // Call the API passing the second argument as an unmanaged
                // memory pointer.
                try
                {
                    // Only the status decides the result; bytesWritten is never compared with
                    // lenToWrite. Access violations and format errors from the call are turned
                    // into false instead of being thrown.
                    return FT260_UART_Write(handle, lpBuffer, lenBuffer, lenToWrite, ref bytesWritten) == FT260_STATUS.FT260_OK;
                }
                catch (AccessViolationException) 
                {
                    return false;
                }
                catch (FormatException)
                {
                    return false;
                }
            }
            finally
            {
                // Free the unmanaged memory.
                Marshal.FreeHGlobal(lpBuffer);
            }
        }

        /// <summary>
        /// Resets the UART channel
        /// </summary>
        public void ResetUART()
        {
            // The returned status is ignored.
            FT260_UART_Reset(handle);
        }
        
        /// <summary>
        /// Closes the UART channel
        /// </summary>
        public void CloseUART()
        {
            // The returned status is ignored, and the handle field keeps its old value after the
            // close.
            FT260_Close(handle);
        }

        /// <summary>
        /// Retrieves a message from FT260 -- Overloaded
        /// </summary>
        /// <returns>true if data was read, false otherwise</returns>
        public bool ReadUART()
        {
            // Reads one line and throws the text away.
            return ReadUART(out _);
        }

        /// <summary>
        /// Retrieves a message from FT260
        /// </summary>
        /// <param name="result">The message that was received from FT260</param>
        /// <returns>true if data was read, false otherwise</returns>
        public bool ReadUART(out String result)
        {
            // Becomes true only when a carriage return arrives, and is the method's return value.
            Boolean foundNewLine = false;
            // Gives up the rest of the current time slice before polling starts.
            Thread.Sleep(0);
            result = "";
            UInt32 bytesRead = 0;
            UInt32 queueStatus = 0;
            
            //Collect all data that is still in the buffer
            for (int i = 0; i < 5; i++)
            {
                // The status is ignored, and queueStatus decides the branch. Five empty polls at
                // 50 ms each end the read after about 250 ms. After data arrives, i is reset to 0,
                // so the loop's increment leaves room for only four more empty polls, about 200
                // ms.
                FT260_UART_GetQueueStatus(handle, ref queueStatus);
                if (queueStatus > 0) //Check if something can be read
                {
                    // Adds one spare byte that stays zero as a terminator. For example, 10 queued
                    // bytes give an 11-byte buffer, and byte 10 remains 0.
                    UInt32 bufferLength = queueStatus + 1;
                    string byteStr = string.Empty;
                    IntPtr lpReadData = Marshal.AllocHGlobal((int)bufferLength);
                    try
                    {
                        MemSet(lpReadData, 0, new IntPtr(bufferLength));
                        // Requests exactly the queued byte count. The status and bytesRead are
                        // both ignored.
                        FT260_UART_Read(handle, lpReadData, bufferLength, queueStatus, ref bytesRead);
                        // The conversion stops at the first zero byte, so a received 0 byte cuts
                        // off the rest of the chunk.
                        byteStr = Marshal.PtrToStringAnsi(lpReadData);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(lpReadData);
                    }
                    
                    // Keeps the text before the first carriage return in this chunk. Anything
                    // after it has already been taken from the queue and is discarded.
                    if (byteStr.Contains('\r')) //check for line-end
                    {
                        int index = byteStr.IndexOf('\r');
                        result += byteStr.Substring(0, index);
                        foundNewLine = true;
                        break;
                    }
                    
                    result += byteStr;
                    // Any data restarts the idle count, so the loop keeps running while data keeps
                    // arriving.
                    i = 0;
                }
                else
                {
                    // Waits 50 ms when the queue is empty before polling again.
                    Thread.Sleep(50);
                }
            }
            
            logger.Trace("ReadUART: "+ result);
            // A false result means the polls timed out without a carriage return, and result may
            // still hold partial text.
            return foundNewLine;
        }
        
        #endregion
    }
}
