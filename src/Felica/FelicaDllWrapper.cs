/*
 * Declares the P/Invoke entry points of felica.dll and exposes them through FelicaDllWrapper. It
 * also defines the library's error code enums and the two structs passed by ref to the polling
 * call. The expected order is initialize_library, then open_reader_writer_auto, then polling, then
 * close_reader_writer and dispose_library. Port is what enforces that order. The structs carry
 * addresses of buffers pinned by FelicaDllMemoryAlloc, so the native side fills those buffers
 * rather than the structs.
 */
using System;
using System.Runtime.InteropServices;

namespace Felica
{
    /*-------------------------------------------------------------------------
     * class FelicaDllWrapper
     *-------------------------------------------------------------------------*/
    public class FelicaDllWrapper
    {
        /// <summary>
        /// All imports use Cdecl. The bool return uses the default 4-byte Win32 BOOL marshaling,
        /// where any nonzero value becomes true.
        /// </summary>
        [DllImport("felica.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool initialize_library();
        [DllImport("felica.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool dispose_library();
        [DllImport("felica.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool open_reader_writer_auto();
        [DllImport("felica.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool close_reader_writer();
        /// <summary>
        /// Each ref argument is passed as a pointer. For the two structs the native side gets a
        /// pointer to a copy holding buffer addresses. For numberOfCards it gets the address of the
        /// byte the caller passed.
        /// </summary>
        [DllImport("felica.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool polling_and_get_card_information(
            ref StructurePolling polling, ref byte numberOfCards, ref StructureCardInformation cardInformation);

        /// <summary>
        /// The instance methods forward directly to the imports and hold no state, so calling order
        /// and repeated calls are left to Port.
        /// </summary>
        public bool InitializeLibrary()
        {
            return initialize_library();
        }

        public bool DisposeLibrary()
        {
            return dispose_library();
        }

        public bool OpenReaderWriterAuto()
        {
            return open_reader_writer_auto();
        }

        public bool CloseReaderWriter()
        {
            return close_reader_writer();
        }

        /// <summary>
        /// Static, unlike the other forwarders, so Port calls it on the class rather than on its
        /// wrapper instance.
        /// </summary>
        public static bool PollingAndGetCardInformation(
            ref StructurePolling polling, ref byte numberOfCards, ref StructureCardInformation cardInformation)
        {
            // The results reach the caller through the pinned buffers and through numberOfCards.
            // Only numberOfCards and the struct fields can change the caller's variables.
            return polling_and_get_card_information(ref polling, ref numberOfCards, ref cardInformation);
        }
    }

    /*-------------------------------------------------------------------------
     * enum EnumrationFeliCaErrorType
     *-------------------------------------------------------------------------*/
    public enum EnumrationFeliCaErrorType : uint
    {
        /// <summary>
        /// These codes run from 1000 to 1069 with no gaps, and 1000 means no error occurred. The
        /// range does not overlap the reader/writer codes, so a raw value can be matched to its
        /// enum by range.
        /// </summary>
        FELICA_ERROR_NOT_OCCURRED = 1000,
        FELICA_UNKNOWN_ERROR = 1001,
        FELICA_ILLEGAL_ARGUMENT = 1002,
        FELICA_MEMORY_ALLOCATION_ERROR = 1003,
        FELICA_THREAD_CREATION_ERROR = 1004,
        FELICA_LIBRARY_NOT_INITIALIZED = 1005,
        FELICA_LIBRARY_ALREADY_INITIALIZED = 1006,
        FELICA_INVALID_FILE_NAME = 1007,
        FELICA_FILE_NOT_FOUND = 1008,
        FELICA_FILE_OPEN_ERROR = 1009,
        FELICA_FILE_NOT_OPENED = 1010,
        FELICA_FILE_ALREADY_OPENED = 1011,
        FELICA_INVALID_DIRECTORY_NAME = 1012,
        FELICA_DIRECTORY_NOT_FOUND = 1013,
        FELICA_DIRECTORY_OPEN_ERROR = 1014,
        FELICA_DIRECTORY_NOT_OPENED = 1015,
        FELICA_DIRECTORY_ALREADY_OPENED = 1016,
        FELICA_INVALID_COMMUNICATIONS_PORT_NAME = 1017,
        FELICA_COMMUNICATIONS_PORT_NOT_FOUND = 1018,
        FELICA_COMMUNICATIONS_PORT_OPEN_ERROR = 1019,
        FELICA_COMMUNICATIONS_PORT_NOT_OPENED = 1020,
        FELICA_COMMUNICATIONS_PORT_ALREADY_OPENED = 1021,
        FELICA_INVALID_TIME_OUT = 1022,
        FELICA_INVALID_BAUD_RATE = 1023,
        FELICA_INVALID_RETRY_COUNT = 1024,
        FELICA_READER_WRITER_CONTROL_LIBRARY_NOT_FOUND = 1025,
        FELICA_READER_WRITER_CONTROL_LIBRARY_LOAD_ERROR = 1026,
        FELICA_READER_WRITER_OPEN_ERROR = 1027,
        FELICA_READER_WRITER_OPEN_AUTO_ERROR = 1028,
        FELICA_READER_WRITER_NOT_OPENED = 1029,
        FELICA_READER_WRITER_ALREADY_OPENED = 1030,
        FELICA_READER_WRITER_RECONNECT_ERROR = 1031,
        FELICA_MESSAGE_OF_CARD_FIND_REGISTRATION_ERROR = 1032,
        FELICA_MESSAGE_OF_CARD_LOSS_REGISTRATION_ERROR = 1033,
        FELICA_CALL_BACK_PARAMETERS_NOT_SETTED = 1034,
        FELICA_SUCCESSIVE_POLLING_FOR_CALL_BACK_NOT_STARTED = 1035,
        /// <summary>
        /// A failed poll on the library side maps to this code. The polling wrapper itself returns
        /// only a bool.
        /// </summary>
        FELICA_POLLING_ERROR = 1036,
        FELICA_REQUEST_RESPONSE_ERROR = 1037,
        FELICA_REQUEST_SERVICE_ERROR = 1038,
        FELICA_MUTUAL_AUTHENTICATION_ERROR = 1039,
        FELICA_READ_BLOCK_ERROR = 1040,
        FELICA_WRITE_BLOCK_ERROR = 1041,
        FELICA_READ_BLOCK_WITHOUT_ENCRYPTION_ERROR = 1042,
        FELICA_WRITE_BLOCK_WIHTOUT_ENCRYPTION_ERROR = 1043,
        FELICA_DUMB_ERROR = 1044,
        FELICA_MAKE_ACCESS_KEYS_ERROR = 1045,
        FELICA_CARD_INFORMATION_NOT_FOUND = 1046,
        FELICA_CARD_INFORMATION_ACCESS_ERROR = 1047,
        FELICA_INVALID_CARD_INDEX = 1048,
        FELICA_CARD_IDM_UNMATCHED = 1049,
        FELICA_MUTUAL_AUTHENTICATION_NOT_DONE = 1050,
        FELICA_ILLEGAL_SERVICE_SETTED = 1051,
        FELICA_BLOCK_LIST_GENERATION_ERROR = 1052,
        FELICA_ACCESS_LIBRARY_FUNCTION_ERROR = 1053,
        FELICA_EXCHANGE_KEY_ERROR = 1054,
        FELICA_SUCCESSIVE_POLLING_FOR_CALL_BACK_ALREADY_STARTED = 1055,
        FELICA_MESSAGE_OF_READER_WRITER_CONNECT_REGISTRATION_ERROR = 1056,
        FELICA_MESSAGE_OF_READER_WRITER_PULLOUT_REGISTRATION_ERROR = 1057,
        FELICA_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_NOT_STARTED = 1058,
        FELICA_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_ALREADY_STARTED = 1059,
        /// <summary>
        /// The last three codes cover platform support, system code requests and service code
        /// searches.
        /// </summary>
        FELICA_API_NOT_IMPLEMENTED_FOR_THIS_PLATHOME = 1060,
        FELICA_REQUEST_SYSTEM_CODE_ERROR = 1061,
        FELICA_SEARCH_SERVICE_CODE_ERROR = 1062,
        FELICA_APPEND_KEY_LIST_TO_ACCESS_KEYS_ERROR = 1063,
        FELICA_SET_SHARED_OPEN_MODE_ERROR = 1064,
        FELICA_TRANSACTION_LOCK_ERROR = 1065,
        FELICA_TRANSACTION_UNLOCK_ERROR = 1066,
        FELICA_SET_LOCK_TIMEOUT_ERROR = 1067,
        FELICA_GET_LOCK_TIMEOUT_ERROR = 1068,
        /// <summary>
        /// The highest library error code, 1069.
        /// </summary>
        FELICA_GET_DEVICE_INFO_FAILED = 1069
    }

    /*-------------------------------------------------------------------------
     * enum EnumrationRwErrorType
     *-------------------------------------------------------------------------*/
    public enum EnumrationRwErrorType : uint
    {
        /// <summary>
        /// Reader/writer codes run from 100 to 189, and 100 means no error occurred.
        /// </summary>
        RW_ERROR_NOT_OCCURRED = 100,
        RW_UNKNOWN_ERROR = 101,
        RW_ILLEGAL_ARGUMENT = 102,
        RW_MEMORY_ALLOCATION_ERROR = 103,
        RW_THREAD_CREATION_ERROR = 104,
        RW_LIBRARY_NOT_INITIALIZED = 105,
        RW_LIBRARY_ALREADY_INITIALIZED = 106,
        RW_INVALID_FILE_NAME = 107,
        RW_FILE_NOT_FOUND = 108,
        RW_FILE_OPEN_ERROR = 109,
        RW_FILE_NOT_OPENED = 110,
        RW_FILE_ALREADY_OPENED = 111,
        RW_INVALID_DIRECTORY_NAME = 112,
        RW_DIRECTORY_NOT_FOUND = 113,
        RW_DIRECTORY_OPEN_ERROR = 114,
        RW_DIRECTORY_NOT_OPENED = 115,
        RW_DIRECTORY_ALREADY_OPENED = 116,
        RW_INVALID_COMMUNICATIONS_PORT_NAME = 117,
        RW_COMMUNICATIONS_PORT_NOT_FOUND = 118,
        RW_COMMUNICATIONS_PORT_OPEN_ERROR = 119,
        RW_COMMUNICATIONS_PORT_NOT_OPENED = 120,
        RW_COMMUNICATIONS_PORT_ALREADY_OPENED = 121,
        RW_INVALID_TIME_OUT = 122,
        RW_INVALID_BAUD_RATE = 123,
        RW_PLUGINS_HOME_DIRECTORY_NOT_SETTED = 124,
        RW_PLUGINS_HOME_DIRECTORY_NOT_FOUND = 125,
        RW_PLUGINS_INITIALIZE_ERROR = 126,
        RW_PLUGIN_NOT_FOUND = 127,
        RW_COMMAND_PLUGIN_NOT_FOUND = 128,
        RW_DEVICE_PLUGIN_NOT_FOUND = 129,
        RW_SECURITY_PLUGIN_NOT_FOUND = 130,
        RW_TABLE_ACCESS_ERROR = 131,
        RW_COMMAND_NOT_FOUND = 132,
        RW_SCRIPT_EXECUTION_ERROR = 133,
        RW_COMMUNICATIONS_PORT_INITIALIZE_ERROR = 134,
        /// <summary>
        /// Two members share the value 135. Enum.ToString on 135 returns one of the two names, and
        /// which one is not defined.
        /// </summary>
        RW_COMMUNICATIONAS_PORT_SET_TIME_OUT_ERROR = 135,
        RW_COMMUNICATIONS_PORT_SET_TIME_OUT_ERROR = 135,
        RW_ILLEGAL_COMMUNICATIONS_PORT_STATUS = 136,
        RW_COMMUNICATIONS_PORT_MASKING_ERROR = 137,
        /// <summary>
        /// Two members share 138 as well, so name lookups for 138 are ambiguous in the same way.
        /// </summary>
        RW_COMMUNICATIONAS_PORT_PURGING_ERROR = 138,
        RW_COMMUNICATIONS_PORT_PURGING_ERROR = 138,
        RW_PLAIN_DATA_LOAD_ERROR = 139,
        RW_PLAIN_DATA_SAVE_ERROR = 140,
        RW_CIPHER_DATA_LOAD_ERROR = 141,
        RW_CIPHER_DATA_SAVE_ERROR = 142,
        RW_RANDOM_NUMBER_NOT_SETTED = 143,
        RW_TRANSACTION_ID_NOT_SETTED = 144,
        RW_TRANSACTION_KEY_ACCESS_ERROR = 145,
        RW_ILLEGAL_TRANSACTION_KEY = 146,
        RW_COMMUNICATIONS_PARITY_ERROR = 147,
        RW_NAK_RECEIVED = 148,
        RW_SYNTAX_ERROR = 149,
        RW_ILLEGAL_PACKET_RECEIVED = 150,
        RW_SESSION_COUNT_OVER = 151,
        RW_RESPONSE_PACKET_NOT_RECEIVED = 152,
        RW_DATA_SENDING_ERROR = 153,
        RW_DATA_SENDING_TIME_OUT = 154,
        RW_DATA_RECEIVING_ERROR = 155,
        RW_DATA_RECEIVING_TIME_OUT = 156,
        /// <summary>
        /// Code 157 is the one that reports no card in the field.
        /// </summary>
        RW_CARD_NOT_FOUND = 157,
        RW_INVALID_CARD_INDEX = 158,
        RW_CARD_STATUS_FLAG_ERROR = 159,
        RW_DUMB_RESPONSE_PACKET_NOT_RECEIVED = 160,
        RW_USER_KEY_ERROR = 161,
        RW_USER_KEY_EXPIRATION = 162,
        RW_CALL_BACK_PARAMETERS_NOT_SETTED = 163,
        RW_MESSAGE_OF_READER_WRITER_CONNECT_REGISTRATION_ERROR = 164,
        RW_MESSAGE_OF_READER_WRITER_PULLOUT_REGISTRATION_ERROR = 165,
        RW_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_NOT_STARTED = 166,
        RW_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_ALREADY_STARTED = 167,
        RW_WINDOW_CLASS_OF_PLUG_AND_PLAY_REGISTRATION_ERROR = 168,
        RW_WINDOW_OF_PLUG_AND_PLAY_CREATE_ERROR = 169,
        RW_GUID_DEVICE_INFORMATION_SET_ERROR = 170,
        RW_GUID_INTERFACE_DATA_ERROR = 171,
        RW_GUID_SYMBOLIC_DATA_ERROR = 172,
        RW_API_NOT_IMPLEMENTED_FOR_THIS_PLATHOME = 173,
        RW_REQUEST_SYSTEM_CODE_ERROR = 174,
        RW_SEARCH_SERVICE_CODE_ERROR = 175,
        RW_USB_COMMUNICATION_ERROR = 176,
        RW_READER_WRITER_DISCONNECTED = 177,
        RW_NO_SYSTEM_RESOURCES_ERROR = 178,
        RW_COMMAND_CHECKSUM_ERROR = 179,
        RW_COMMAND_IDTR_ERROR = 180,
        RW_READER_WRITER_MODE_ERROR = 181,
        RW_INVALID_COMMAND_PACKET_PARAMETER = 182,
        RW_INVALID_COMMAND_CODE = 183,
        RW_READER_WRITER_VERSION_MISMATCH = 184,
        RW_ILLEGAL_COMMAND_PACKET = 185,
        RW_READER_WRITER_UNIT_NUMBER_ERROR = 186,
        RW_LOCK_TIMEOUT = 187,
        RW_GET_ACCESS_AUTHORITY_ERROR = 188,
        /// <summary>
        /// The highest reader/writer code, 189.
        /// </summary>
        RW_READER_WRITER_VERSION_UNSUPPORTED = 189


    }


    /*-------------------------------------------------------------------------
     * struct StructurePolling
     *-------------------------------------------------------------------------*/
    public struct StructurePolling
    {
        /// <summary>
        /// This holds the address of the pinned system-code buffer. The field order and types
        /// form the layout passed by ref to native code, so do not reorder them.
        /// </summary>
        public IntPtr lngSystemCode;
        /// <summary>
        /// Port sets this to 0 before each poll. C# structs default to sequential layout, so the
        /// native side must use the same field order and padding for the current pointer width.
        /// </summary>
        public byte bytTimeSlot;
    };

    /*-------------------------------------------------------------------------
     * struct StructureCardInformation
     *-------------------------------------------------------------------------*/
    public struct StructureCardInformation
    {
        /// <summary>
        /// Both fields hold the addresses of the pinned IDm and PMm buffers. The same layout
        /// rule applies: do not reorder them.
        /// </summary>
        public IntPtr lngCardIdm;
        /// <summary>
        /// Native code writes the 8-byte IDm and PMm through these two pointers.
        /// </summary>
        public IntPtr lngCardPmm;
    };
}
