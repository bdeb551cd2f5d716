/*
 * Owns the fixed-size byte buffers that felica.dll reads and writes during polling. Each buffer is
 * pinned with a GCHandle when the object is built, so its address stays valid for native code
 * until the finalizer frees the handle. The Create methods copy those addresses into the structs
 * passed by ref to the native poll. The properties return the same arrays, so callers write inputs
 * into them and read results from them.
 */
using System;

using System.Runtime.InteropServices;

namespace Felica
{
    /// <summary>
    /// FelicaDllで使用するメモリー確保クラス
    /// </summary>
    public class FelicaDllMemoryAlloc
    {
        //--- ハンドル
        private GCHandle gchSystemCode;
        /// <summary>
        /// Each handle pins its array for this object's lifetime, so the addresses copied into the
        /// structs stay fixed while the GC runs.
        /// </summary>
        private GCHandle gchCardIdm;
        private GCHandle gchCardPmm;
        private GCHandle gchNumberOfCards;

        //--- メモリー
        private byte[] byteSystemCode;
        /// <summary>
        /// Sizes are set in the constructor: the system code is 2 bytes, IDm and PMm are 8 bytes
        /// each, and the card count is 1 byte.
        /// </summary>
        private byte[] byteCardIdm;
        private byte[] byteCardPmm;
        private byte[] byteNumberOfCards;

        //---------------------------------------------------------------------
        // コンストラクタ
        //---------------------------------------------------------------------
        public FelicaDllMemoryAlloc()
        {
            // メモリー確保
            byteSystemCode = new byte[2];
            byteCardIdm = new byte[8];
            byteCardPmm = new byte[8];
            byteNumberOfCards = new byte[1];

            // アドレス取得
            gchSystemCode = GCHandle.Alloc(
                            byteSystemCode, GCHandleType.Pinned);
            // Pinned like the system code buffer, because native code writes the IDm through the
            // address taken from this handle.
            gchCardIdm = GCHandle.Alloc(
                            byteCardIdm, GCHandleType.Pinned);
            gchCardPmm = GCHandle.Alloc(
                            byteCardPmm, GCHandleType.Pinned);
            // This count is never put into a struct. Port passes its element 0 by ref instead,
            // which yields a pointer into this pinned array.
            gchNumberOfCards = GCHandle.Alloc(
                            byteNumberOfCards, GCHandleType.Pinned);


        }

        //---------------------------------------------------------------------
        //  デストラクタ
        //---------------------------------------------------------------------
        ~FelicaDllMemoryAlloc()
        {
            // Once the handles are freed, any struct still holding these addresses points to
            // unpinned memory. The finalizer runs only after nothing references this object.
            gchSystemCode.Free();
            gchCardIdm.Free();
            gchCardPmm.Free();
            gchNumberOfCards.Free();
        }

        //---------------------------------------------------------------------
        // SystemCode
        //---------------------------------------------------------------------
        public byte[] SystemCode
        {
            get
            {
                // Returns the pinned array itself rather than a copy, so writes through this
                // property are what native code sees.
                return byteSystemCode;
            }
        }

        //---------------------------------------------------------------------
        // CardIdm
        //---------------------------------------------------------------------
        public byte[] CardIdm
        {
            get
            {
                return byteCardIdm;
            }
        }

        //---------------------------------------------------------------------
        // CardPmm
        //---------------------------------------------------------------------
        public byte[] CardPmm
        {
            get
            {
                return byteCardPmm;
            }
        }

        //---------------------------------------------------------------------
        // NumberOfCards
        //---------------------------------------------------------------------
        public byte[] NumberOfCards
        {
            get
            {
                return byteNumberOfCards;
            }
        }

        //---------------------------------------------------------------------
        // StructureCardInformationインスタンス作成
        //---------------------------------------------------------------------
        public StructureCardInformation CreateStructureCardInformation()
        {
            StructureCardInformation struCardInformation = new StructureCardInformation();
            // The struct is a value copy holding only the two addresses. Native writes land in
            // byteCardIdm and byteCardPmm, not in the struct.
            struCardInformation.lngCardIdm = gchCardIdm.AddrOfPinnedObject();
            struCardInformation.lngCardPmm = gchCardPmm.AddrOfPinnedObject();
            return struCardInformation;
        }

        //---------------------------------------------------------------------
        // StructurePollingインスタンス作成
        //---------------------------------------------------------------------
        public StructurePolling CreateStructurePolling()
        {
            StructurePolling struPolling = new StructurePolling();
            // The time slot is left at its default of 0, and the caller may set it on the returned
            // copy.
            struPolling.lngSystemCode = gchSystemCode.AddrOfPinnedObject();
            return struPolling;
        }


    }


}
