/*
 * Tracks whether the FeliCa library is initialized and whether a reader is open, and guards each
 * native call with those flags. The required order is Init, then Open, then Polling, then Close or
 * End. Polling returns a copy of the first card's IDm, or null when the reader is not open, the
 * poll fails or no card is found. All native buffers come from the one FelicaDllMemoryAlloc owned
 * by each Port.
 */
using System;

namespace Felica
{
    public class Port
    {
        bool is_init;
        bool is_open;
        FelicaDllWrapper wrapper = new FelicaDllWrapper();
        /// <summary>
        /// The buffers are owned per Port, so two Port objects never share native buffers.
        /// </summary>
        FelicaDllMemoryAlloc memory = new FelicaDllMemoryAlloc();

        /// <summary>
        /// FelicaDllの初期化
        /// </summary>
        /// <returns>true:初期化成功</returns>
        public bool Init()
        {
            // Init only tries again while not initialized, so a failed Init can be retried, and
            // repeated successful calls are no-ops.
            if (is_init == false)
            {
                is_init = wrapper.InitializeLibrary();
                is_open = false;

            }
            return is_init;
        }

        public void ReadNext()
        {
            // Clears the stored card count only. Polling overwrites it on each call anyway.
            memory.NumberOfCards[0] = 0;
        }
        public void End()
        {
            // The reader is closed before the library is disposed, matching the reverse of the
            // setup order.
            if (is_open == true)
            {
                Close();
            }
            if (is_init == true)
            {
                wrapper.DisposeLibrary();
                is_init = false;
            }
        }

        public bool IsInit
        {
            get
            {
                return is_init;
            }
        }

        public bool Open()
        {
            // Open does nothing before a successful Init and then returns false.
            if (is_init == true)
            {
                if (is_open == false)
                {
                    is_open = wrapper.OpenReaderWriterAuto();
                }
            }
            return is_open;

            
        }

        public void Close()
        {
            if (is_open == true)
            {
                wrapper.CloseReaderWriter();
                is_open = false;
            }
        }

        public bool IsOpen
        {
            get
            {
                return is_open;
            }
        }

        public byte[] Polling()
        {
            if (is_open == false)
            {
                return null;
            }
            var p = memory.CreateStructurePolling();
            // The struct holds only the address of the SystemCode buffer, so filling the buffer
            // after creating p still reaches native code.
            memory.SystemCode[0] = 0xff;
            memory.SystemCode[1] = 0xff;
            p.bytTimeSlot = 0;


            StructureCardInformation struCardInformation = memory.CreateStructureCardInformation();

            // NumberOfCards[0] is passed by ref into the pinned array, so the native count lands
            // in memory.NumberOfCards[0].
            bool ret = FelicaDllWrapper.PollingAndGetCardInformation(
                                ref p,
                                ref memory.NumberOfCards[0],
                                ref struCardInformation
                                );

            if (ret == true)
            {
                int count = memory.NumberOfCards[0];
                // Only the first card's IDm is returned, even when count is greater than 1.
                if (1 <= count)
                {
                    // The IDm is copied out, so the next poll cannot overwrite the array already
                    // returned to the caller.
                    var tmp = new byte[8];
                    var cardIdm = memory.CardIdm;
                    for (int i = 0; i < tmp.Length; i++)
                    {
                        tmp[i] = cardIdm[i];
                    }
                    return tmp;
                }
            }
            return null;
        }

        public static byte[] Test()
        {
            // Builds its own Port, separate from Program.felica_port. It polls once and then
            // closes and ends it whatever the result.
            Port tm = new Felica.Port();
            tm.Init();
            Byte[] ret = null;
            tm.Open();
            if (tm.IsOpen)
            {
                ret = tm.Polling();
                tm.Close();
            }

            tm.End();
            return ret;
        }
    }
}
