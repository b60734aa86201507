using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using NLog;


namespace FT260Wrapper
{
    /// <summary>
    /// This class wraps the external functions of the LibFT260.dll by FTDI that describe UART communication
    /// https://ftdichip.com/software-examples/code-examples/arduino-based-uart-ft260-drop-in-replacement-for-ft232/
    /// </summary>
    public class FT260
    {
        // Class variables
        private IntPtr handle;      // this variable identifys the connected device
        private const string dllLink = "LibFT260.dll";  // path to the dll for all functions
        public uint baudRate;       // baudRate of the established connection
        
        // logger used for communication logging
        private Logger logger = LogManager.GetCurrentClassLogger();

        /* structs and enums, as defined in the FT260 manual: */
        /// <summary>
        /// defines the status return values of a function
        /// </summary>
        public enum FT260_STATUS
        {
            /// <summary>
            /// The values are implicit and sequential from 0 and must line up with the native
            /// status codes. Inserting or reordering a member shifts every later value.
            /// </summary>
            FT260_OK = 0,
            FT260_INVALID_HANDLE, /*1*/
            FT260_DEVICE_NOT_FOUND,
            FT260_DEVICE_NOT_OPENED, /*3*/
            FT260_DEVICE_OPEN_FAIL,
            FT260_DEVICE_CLOSE_FAIL, /*5*/
            FT260_INCORRECT_INTERFACE,
            FT260_INCORRECT_CHIP_MODE,
            FT260_DEVICE_MANAGER_ERROR, /*8*/
            FT260_IO_ERROR,
            FT260_INVALID_PARAMETER,
            FT260_NULL_BUFFER_POINTER, /*11*/
            FT260_BUFFER_SIZE_ERROR,
            FT260_UART_SET_FAIL,
            FT260_RX_NO_DATA, /*14*/
            FT260_GPIO_WRONG_DIRECTION,
            FT260_INVALID_DEVICE,
            FT260_OTHER_ERROR /*17*/
        };

        /// <summary>
        /// defines the gpio pins and the corresponding return value when selected
        /// </summary>
        public enum FT260_GPIOA_Pin
        {
            /// <summary>
            /// These values are passed to the native library unchanged, so the gaps must stay as
            /// they are.
            /// </summary>
            FT260_GPIOA_GPIO = 0,
            FT260_GPIOA_TX_ACTIVE = 3,
            FT260_GPIOA_TX_LED = 4
        };

        /// <summary>
        /// defines the data bit sizes
        /// </summary>
        public enum FT260_Data_Bit
        {
            /// <summary>
            /// Each value equals the number of data bits.
            /// </summary>
            FT260_DATA_BIT_7 = 7,
            FT260_DATA_BIT_8 = 8
        };

        /// <summary>
        /// defines the stop bit information. value = length of stop bits.
        /// </summary>
        public enum FT260_Stop_Bit
        {
            /// <summary>
            /// Passed to the native library as-is, so these values must not be renumbered.
            /// </summary>
            FT260_STOP_BITS_1 = 0,
            FT260_STOP_BITS_2 = 2
        };

        /// <summary>
        /// defines the potential parity option
        /// </summary>
        public enum FT260_Parity
        {
            /// <summary>
            /// Passed to the native library as-is, so the order and values must stay fixed.
            /// </summary>
            FT260_PARITY_NONE = 0,
            FT260_PARITY_ODD = 1,
            FT260_PARITY_EVEN = 2,
            FT260_PARITY_MARK = 3,
            FT260_PARITY_SPACE = 4
        };

        /// <summary>
        /// defines the UART modes and the data corresponding to them
        /// </summary>
        public enum FT260_UART_Mode
        {
            /// <summary>
            /// Passed to the native library as-is, so the order and values must stay fixed.
            /// </summary>
            FT260_UART_OFF = 0,
            FT260_UART_RTS_CTS_MODE = 1,
            FT260_UART_DTR_DSR_MODE = 2,
            FT260_UART_XON_XOFF_MODE = 3,
            FT260_UART_NO_FLOW_CTRL_MODE = 4
        }

        /// <summary>
        /// defines the structure of the UART connection. packing makes the memory block of this variable contiguous.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct UartConfig
        {
            /// <summary>
            /// Explicit offsets give a 9-byte struct with baud_rate unaligned at offset 1, matching
            /// the packed native layout. Changing an offset or a field type changes what GetConfig
            /// writes into each field.
            /// </summary>
            [FieldOffset(0)]
            public byte flow_ctrl;  // Flow control to enable/disable
            [FieldOffset(1)]
            public uint baud_rate;  // 	Configurable baud rate. 9600 ~ 12M baud
            [FieldOffset(5)]
            public byte data_bit;   // 7-bit or 8-bit
            [FieldOffset(6)]
            public byte parity;     // Parity definition, refer to “FT260_Parity”.
            [FieldOffset(7)]
            public byte stop_bit;   // Stop bit definition, refer to “FT260_Stop_Bit”.
            [FieldOffset(8)]
            public byte breaking;   // Break value
        }

        /// <summary>
        /// Open a specified device by the index in ftHandle.
        /// There is a driver will be installed to each device, so this device index 
        /// will be mapped to each device.
        /// </summary>
        /// <param name="iDevice">device index</param>
        /// <param name="pFt260Handle"> outputs handle </param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_Open@8", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_Open(int iDevice, ref IntPtr pFt260Handle);

        /// <summary>
        /// Open a specified device by the vidpid
        /// and device index(if there are multiple device of the same vid/pid) in ftHandle.
        /// There is a driver will be installed to each device, so vid/pid and seq will be mapped to each device.
        /// </summary>
        /// <param name="vid">vendor id</param>
        /// <param name="pid">product id</param>
        /// <param name="deviceIndex">index</param>
        /// <param name="pFt260Handle"> outputs handle </param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_OpenByVidPid@16", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_OpenByVidPid(ushort vid, ushort pid, uint deviceIndex, ref IntPtr pFt260Handle);


        /// <summary>
        /// Close a device
        /// </summary>
        /// <param name="pFt260Handle"> handle to the device that will be closed</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_Close@4", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_Close(IntPtr pFt260Handle);


        /// <summary>
        /// Before Open an USB device, it is necessary to get the device count information from the first,
        /// then get the device information by FT260_OpenByVidPid or FT260_Open. 
        /// </summary>
        /// <param name="devNum"> outputs devNum </param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_CreateDeviceList@4", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_CreateDeviceList(ref uint devNum);


        /// <summary>
        /// Init uart interface before doing any operation.
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_Init@4", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_Init(IntPtr ft260Handle);


        /// <summary>
        /// Reset uart interface.
        /// </summary>
        /// <param name="pFt260Handle">device handle</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_Reset@4", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_Reset(IntPtr pFt260Handle);

        /// <summary>
        /// FT260 UART interface supports RS232C 4 hardware flow control signals TX, RX, RTS, CTS, and 
        /// DSR, DTR, DCD, and RI. GPIOA supports several alternate functions including UART signals.
        /// This function is to select the alternate function
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <param name="gpioAFunction">gpio function to select</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_SelectGpioAFunction@8", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_SelectGpioAFunction(IntPtr ft260Handle, FT260_GPIOA_Pin gpioAFunction);


        /// <summary>
        /// Set the UART baud rate
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <param name="baudRate">Baud rate definition , 9600 ~ 12M baud</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_SetBaudRate@8", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_SetBaudRate(IntPtr ft260Handle, uint baudRate);


        /// <summary>
        /// Configure the data frame format for the UART interface including data-bits, stop bit and 
        /// parity. 
        /// 
        /// FT260 UART support 7 or 8 data bits, 1 or 2 stop bit and parity including none, 
        /// odd, even, high and low. To support more types of character frame format, FT260 
        /// support enable/disable TX break using API enableTxBreak();  
        /// 
        /// De-initializing the UART will not impact the UART configurations which are 
        /// configured in non-volatile memory.
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <param name="dataBits">Data Bits values</param>
        /// <param name="stopBits">Stop Bits definition</param>
        /// <param name="parity">Parity definition</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_SetDataCharacteristics@16", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_SetDataCharacteristics(IntPtr ft260Handle,
            FT260_Data_Bit dataBits,
            FT260_Stop_Bit stopBits,
            FT260_Parity parity);


        /// <summary>
        /// Turns off the break condition.
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_SetBreakOff@4", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_SetBreakOff(IntPtr ft260Handle);

        /// <summary>
        /// Configure the RS232C 4 lines flow control which is shared with gpio pins: GPIO_D0/RXD, GPIO_D1/RTS, 
        /// GPIO_D2/CTS and GPIO_D3/TXD.
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <param name="flowControl">FT260 uart supports 4 hardware flow control: 
        ///                                 RTS & CTS for uart hardware RTS_CTS flow.
        ///                                 DTR & DSR for uart hardware DTR_DSR flow.
        ///                                 Xon/Xoff(definable) suppor S/W XON_XOFF flow.
        ///                                 None flow control, to transmit/receive data without checking 
        ///                                 any signals</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_SetFlowControl@8", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_SetFlowControl(IntPtr ft260Handle, FT260_UART_Mode flowControl);


        /// <summary>
        /// Get current complete uart configuration.
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <param name="pUartConfig">pointer to the config struct</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_GetConfig@8", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_GetConfig(IntPtr ft260Handle, ref UartConfig pUartConfig);


        /// <summary>
        /// UART receive function. When users call this function, FT260 will start to read bus data.
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <param name="lpBuffer">buffer incomingData will be written to</param>
        /// <param name="dwBufferLength">available buffer size</param>
        /// <param name="dwBytesToRead">Bytes to read. Start reading at most dwBytesToRead, or read available bytes. 
        ///                              One should use the lpdwBytesReturned to check how many bytes have NOT been read.</param>
        /// <param name="lpdwBytesReturned">The actual bytes read from bus</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_Read@20", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_Read(IntPtr ft260Handle, IntPtr lpBuffer, uint dwBufferLength, uint dwBytesToRead, ref uint lpdwBytesReturned);


        /// <summary>
        /// UART write function. When this function was called, FT260 will write transmit bytes to uart bus.
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <param name="lpBuffer">The transmit bytes buffer</param>
        /// <param name="dwBufferLength">available buffer size</param>
        /// <param name="dwBytesToWrite">Bytes to write. Start writing at most dwBytesToWrite, or write available bytes. 
        ///                              One should use the lpdwBytesWritten to check if the data is NOT written. </param>
        /// <param name="lpdwBytesWritten">The actual bytes of the data written into bus</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_Write@20", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_Write(IntPtr  ft260Handle, IntPtr lpBuffer, uint dwBufferLength, uint dwBytesToWrite, ref uint lpdwBytesWritten);


        /// <summary>
        /// Get how many free bytes are available in the internal events queue.
        /// This is a nonblocking function and will return immediately.
        /// </summary>
        /// <param name="ft260Handle">device handle</param>
        /// <param name="bytesInBuffer">Pointer for outputed value of free bytes in buffer</param>
        /// <returns>FT260_STATUS</returns>
        [DllImport(dllLink, EntryPoint = "_FT260_UART_GetQueueStatus@8", CallingConvention = CallingConvention.StdCall)]
        public static extern FT260_STATUS FT260_UART_GetQueueStatus(IntPtr ft260Handle, ref uint bytesInBuffer);


        /// <summary>
        /// Standard C memset function necessary to copy data from return buffer.
        /// </summary>
        /// <param name="dest">destination where to fill memory</param>
        /// <param name="c">data which will be set</param>
        /// <param name="count">number of bytes to set</param>
        /// <returns>IntPtr containing data at dest, i.e. filled with (int) source</returns>
        [DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr MemSet(IntPtr dest, int c, IntPtr count);


        /// <summary>
        /// Initializes the UART interface of the FT260 device. 
        /// </summary>
        /// <param name="baud">given baud rate for the data communication</param>
        /// <returns>FT260_OK, or the status of the first call that failed; the calls after it are not made</returns>
        public FT260_STATUS InitUART(uint baud)
        {
            uint devNum = 0;
            FT260.UartConfig cfg;

            // Every field is assigned because C# requires a local struct to be definitely assigned
            // before it is passed by ref.
            cfg.baud_rate = 0;
            cfg.stop_bit = 0;
            cfg.data_bit = 0;
            cfg.flow_ctrl = 0;
            cfg.breaking = 0;
            cfg.parity = 0;

            handle = new IntPtr(0);


            // The device list has to be built before any open call.
            FT260_STATUS status = FT260_CreateDeviceList(ref devNum);
            // Index 0 opens the first device that matches this vendor and product id. The returned
            // handle is used by every later call on this instance.
            if (status == FT260_STATUS.FT260_OK) status = FT260_OpenByVidPid(0x0403, 0x6030, 0, ref handle);
            // UART init must come before the flow control, baud rate and frame settings that
            // follow.
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_Init(handle);
            if (status == FT260_STATUS.FT260_OK) status = FT260_SelectGpioAFunction(handle, FT260_GPIOA_Pin.FT260_GPIOA_TX_ACTIVE);
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_SetFlowControl(handle, FT260_UART_Mode.FT260_UART_XON_XOFF_MODE);
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_SetBaudRate(handle, baud);
            // Sets 8 data bits, 1 stop bit and no parity.
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_SetDataCharacteristics(handle, FT260_Data_Bit.FT260_DATA_BIT_8, FT260_Stop_Bit.FT260_STOP_BITS_1, FT260_Parity.FT260_PARITY_NONE);
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_SetBreakOff(handle);
            if (status == FT260_STATUS.FT260_OK) status = FT260_UART_GetConfig(handle, ref cfg);
            baudRate = cfg.baud_rate;
            return status;
        }


        /// <summary>
        /// sends given message by UART interface
        /// </summary>
        /// <param name="message">message to send</param>
        /// <returns>true if the device took the message</returns>
        public bool WriteUart(string message)
        {
            // The message is logged before the carriage return is added.
            logger.Trace("WriteUART: " + message);
 
            // ignored parameter for writing
            uint bytesWritten  = 0;

            // add carriage return to command for communication reasons, implies cmd limit one less than full string size
            message = message + "\r";  

            // encode string to byte array
            byte[] tmpBytes = Encoding.ASCII.GetBytes(message);        
            // Both lengths include the appended carriage return. For example, "ID?" becomes
            // "ID?\r", which is 4 bytes. Encoding.ASCII replaces characters outside ASCII with
            // '?', so each character always maps to exactly one byte.
            uint tmpLen = (uint)tmpBytes.Length;
            uint bufferLen = (uint)tmpBytes.Length;

            // get base pointer to bytestring array
            IntPtr bytes = Marshal.AllocHGlobal(tmpBytes.Length);
            // The finally block frees the unmanaged copy even if the write throws an exception
            // other than the two caught below.
            try
            {
                // copy data to bytearray
                Marshal.Copy(tmpBytes, 0, bytes, tmpBytes.Length);
                try
                {
                    // The buffer length and the byte count to write are the same, so the whole
                    // message, including the carriage return, is offered in a single call.
                    return FT260_UART_Write(handle, bytes, bufferLen, tmpLen, ref bytesWritten) == FT260_STATUS.FT260_OK;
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
                Marshal.FreeHGlobal(bytes);
            }
        }


        /// <summary>
        /// Resets the whole UART device including ports
        /// </summary>
        public void ResetUART()
        {
            // The handle must already come from InitUART.
            FT260_UART_Reset(handle);
        }


        /// <summary>
        /// closes established connection and free device handle
        /// </summary>
        public void CloseUART()
        {
            // After this call the handle must not be used until InitUART runs again.
            FT260_Close(handle);
        }


        /// <summary>
        /// read wrapper function without a return parameter
        /// </summary>
        /// <returns>successful or not</returns>
        public bool ReadUART()
        {
            // The reply text is discarded; only the success flag is returned.
            return ReadUART(out _);
        }


        /// <summary>
        /// reads data from UART respective ports
        /// </summary>
        /// <param name="result">outputs string of read data</param>
        /// <returns>successful or not</returns>
        public bool ReadUART(out string result)
        {
            // This stays false when the polls run out before a carriage return is seen. In that
            // case result still holds whatever partial text was gathered.
            bool commandEnd = false;        // defines if full information of output was written to result

            // explicit wait as the read method sometimes needs some time to set up
            Thread.Sleep(0);

            // initialize output variable
            result = "";
            // The count is passed by ref to Read but is not used afterwards.
            uint bytesRead = 0;     // ignored from this function

            // Each loop pass refreshes this with the number of bytes currently queued.
            uint bytesInBuffer = 0; // holds current size of UART response buffer

            // add waiting mechanic for communication reasons
            for (int i = 0; i < 5; i++)
            {
                // check how many bytes are in port
                FT260_UART_GetQueueStatus(handle, ref bytesInBuffer);

                // to read all data in buffer
                if (bytesInBuffer > 0)
                {
                    // prepare buffer of desired length
                    uint bufferLen = bytesInBuffer + 1;     // by experience, data was lost occasionally, when exact buffer length was determined first try.
                    // The text read in this chunk, up to the first 0 byte.
                    string tmpResult = String.Empty;

                    // The buffer is one byte longer than the queued count, and Read asks for at
                    // most bytesInBuffer bytes, so after the MemSet the last byte always stays 0.
                    // That keeps PtrToStringAnsi inside the buffer. For example, 6 queued bytes
                    // give a 7-byte buffer whose byte 6 is the terminator. PtrToStringAnsi stops
                    // at the first 0 byte, so a 0 byte in the reply cuts that chunk short.
                    IntPtr pinnedBytes = Marshal.AllocHGlobal((int)bufferLen);
                    try
                    {
                        // write \0 bytes to get pure string later on
                        MemSet(pinnedBytes, 0, new System.IntPtr(bufferLen));

                        // read data from port
                        FT260_UART_Read(handle, pinnedBytes, bufferLen, bytesInBuffer, ref bytesRead);

                        // parse output byte array to string
                        tmpResult = Marshal.PtrToStringAnsi(pinnedBytes);

                    }
                    finally
                    {
                        // free memory
                        Marshal.FreeHGlobal(pinnedBytes);
                    }

                    // check for carriage return and end attempt to read by writing it to result
                    if (tmpResult.Contains('\r'))
                    {
                        // Anything after the first carriage return in this chunk is dropped and is
                        // not kept for the next call.
                        int cutPosition = tmpResult.IndexOf('\r');
                        result = result + tmpResult.Substring(0, cutPosition);
                        // Ends the loop as soon as a full reply, up to the carriage return, has
                        // been collected.
                        commandEnd = true;
                        break;

                    } else
                    {
                        // there is more left, write it to buffer
                        result = result + tmpResult;
                        // reset i for next iteration as the queueu status will be checked.
                        i = 0;
                    }   

                } else
                {
                    // Only empty polls sleep, 50 ms each. Before any data arrives this allows 5
                    // polls, about 250 ms. After a chunk without a carriage return, i is set to 0
                    // and then incremented to 1, so only 4 empty polls (about 200 ms) remain.
                    // While data keeps arriving without a carriage return, the loop never ends.
                    Thread.Sleep(50);       // wait for responses to be readly transmitted
                }
            }

            // This is logged whether or not a carriage return was found.
            logger.Trace("ReadUART: " + result);
            return commandEnd;
        }


    }
}
