/*
 * Loads ccaCrypt.dll and calls its exports setKey, getEncryptionBufferSize,
 * getDecryptionBufferSize, getEncryption and getDecryption. Each public ccaLib_ method passes a
 * private delegate type and an export name to MethodGen, which returns a cached delegate or builds
 * a new one. To build one, it finds the export's address and emits a small dynamic method that
 * loads the arguments and makes a stdcall calli to that address. The module handle and the
 * delegate cache are shared by every call, and both are dropped in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;
using System.Reflection.Emit;

namespace EvdaBex.Misc
{
    /// <summary>
    /// Wraps ccaCrypt.dll. The library is loaded once at construction, and the first call of each
    /// export builds a stdcall thunk to it, kept until Dispose.
    /// </summary>
    public class ccaCryptIF : IDisposable
    {
        /// <summary>
        /// Module handle from LoadLibrary. It is zero if the load failed, and it is set to zero
        /// again after Dispose.
        /// </summary>
        private IntPtr hccaCrypt;
        /// <summary>
        /// Cache keyed only by export name, so each name must always be requested with the same
        /// delegate type, or the cast in the caller fails.
        /// </summary>
        private Dictionary<string, Delegate> methods = new Dictionary<string, Delegate>();

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr LoadLibrary(string lpFileName);
        [DllImport("kernel32.dll")]
        static extern bool FreeLibrary(IntPtr hModule);
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        public ccaCryptIF()
        {
            hccaCrypt = LoadLibrary("ccaCrypt.dll");
        }

        ~ccaCryptIF()
        {
            // Dispose does not call GC.SuppressFinalize, so this also runs after an explicit
            // Dispose. By then the handle is zero, so FreeLibrary is skipped the second time.
            this.Dispose();
        }

        public void Dispose()
        {
            if (hccaCrypt != IntPtr.Zero)
            {
                FreeLibrary(hccaCrypt);
            }
            // The cached thunks hold raw addresses inside the freed library, so they are dropped
            // with it.
            methods.Clear();
            hccaCrypt = System.IntPtr.Zero;
        }

        /// <summary>
        /// methodType must be a delegate type, and its Invoke signature is taken as the native
        /// signature. The first call for an export defines a dynamic assembly and type for it, and
        /// later calls reuse that delegate. A missing export throws instead of calling address zero.
        /// </summary>
        private Delegate MethodGen(Type methodType, string methodName)
        {
            Delegate method;
            if (methods.TryGetValue(methodName, out method))
                return method;
            IntPtr address = GetProcAddress(hccaCrypt, methodName);
            if (address == IntPtr.Zero)
                throw new EntryPointNotFoundException(methodName);
            // Every cache miss defines a separate run-only dynamic assembly, so the fixed names
            // MyAsm, MyMod and MyTyp never clash.
            AppDomain myDom = Thread.GetDomain();
            AssemblyName myAsmName = new AssemblyName();
            myAsmName.Name = "MyAsm";
            AssemblyBuilder myAsm =
                myDom.DefineDynamicAssembly(myAsmName, AssemblyBuilderAccess.Run);
            ModuleBuilder myMod = myAsm.DefineDynamicModule("MyMod");
            TypeBuilder myType = myMod.DefineType(
                "MyTyp", TypeAttributes.Public);

            MethodInfo myDelegateInfo = methodType.GetMethod("Invoke");
            ParameterInfo[] miParam = myDelegateInfo.GetParameters();
            Type[] myParamType = new Type[miParam.Length];
            int i;
            for (i = 0; i < miParam.Length; i++)
                myParamType[i] = miParam[i].ParameterType;
            MethodBuilder myMethod =
                myType.DefineMethod("MyMethod", MethodAttributes.Public,
                myDelegateInfo.ReturnType, myParamType);

            ILGenerator il = myMethod.GetILGenerator();
            int j;
            // Argument 0 of the instance method MyMethod is its own instance, so the native
            // arguments start at 1. For getEncryption this emits ldarg 1, 2 and 3.
            for (j = 1; j <= myParamType.Length; j++)
                il.Emit(OpCodes.Ldarg, j);
            // The export address is baked into the IL as a constant sized to the pointer width, so
            // the thunk is valid only while the library stays loaded.
            if (IntPtr.Size == 8)
                il.Emit(OpCodes.Ldc_I8, address.ToInt64());
            else
                il.Emit(OpCodes.Ldc_I4, (int)address);
            // calli pops the arguments and then the target address pushed above, and returns the
            // native result straight to ret.
            il.EmitCalli(OpCodes.Calli, System.Runtime.InteropServices.CallingConvention.StdCall,
                myDelegateInfo.ReturnType, myParamType);
            il.Emit(OpCodes.Ret);

            Type retType = myType.CreateType();
            object myInst = Activator.CreateInstance(retType);
            // Binds the delegate to the new instance, which supplies the hidden first argument
            // that the ldarg loop skipped.
            method = Delegate.CreateDelegate(methodType, myInst, "MyMethod");
            methods[methodName] = method;
            return method;
        }

        delegate void CCAsetKey(byte[] key);
        public void ccaLib_setKey(byte[] key)
        {
            // The first call builds the thunk and throws EntryPointNotFoundException if the export
            // is absent. Later calls reuse the cached delegate.
            var ptr = (CCAsetKey)MethodGen(typeof(CCAsetKey), "setKey");
            ptr(key);
        }

        delegate int CCAgetEncryptionBufferSize(Int32 inSize);
        public int ccaLib_getEncryptionBufferSize(Int32 inSize)
        {
            var ptr = (CCAgetEncryptionBufferSize)MethodGen(typeof(CCAgetEncryptionBufferSize), "getEncryptionBufferSize");
            return ptr(inSize);
        }

        delegate int CCAgetDecryptionBufferSize(byte[] inData, Int32 inSize);
        public int ccaLib_getDecryptionBufferSize(Byte[] inData, Int32 inSize)
        {
            var ptr = (CCAgetDecryptionBufferSize)MethodGen(typeof(CCAgetDecryptionBufferSize), "getDecryptionBufferSize");
            return ptr(inData, inSize);
        }

        delegate int CCAgetEncryption(byte[] inData, Int32 inSize, byte[] outData);
        public int ccaLib_getEncryption(byte[] inData, Int32 inSize, byte[] outData)
        {
            var ptr = (CCAgetEncryption)MethodGen(typeof(CCAgetEncryption), "getEncryption");
            return ptr(inData, inSize, outData);
        }

        delegate int CCAgetDecryption(byte[] inData, Int32 inSize, byte[] outData);
        public int ccaLib_getDecryption(byte[] inData, Int32 inSize, byte[] outData)
        {
            var ptr = (CCAgetDecryption)MethodGen(typeof(CCAgetDecryption), "getDecryption");
            return ptr(inData, inSize, outData);
        }
    }
}
