/*
 * Wraps one native method-editor client object from the exported-acquisitions DLL. The constructor
 * creates it for an instrument method type and keeps its pointer, each public getter forwards to a
 * thiscall export with that pointer as the object, and Dispose destroys it, so calls must follow
 * create, query, Dispose. The getters return limits such as cone voltage, collision energy, dwell
 * time, mass range and scan time, each passing a caller-supplied default through to the native
 * side.
 */
using System;
using System.Runtime.InteropServices;

namespace MassSpectrometerClassLibrary
{
	/// <summary>
	/// Summary description for MethodEditorClientAccessor.
	/// </summary>
	internal class MethodEditorClientAccessor
	{
        public const String DLL_NAME = MSDefinitions.DLL_NAME;
	
        /// <summary>
        /// Static cdecl factory whose int argument is the tagINSTRUMENT_METHOD_TYPE value, so
        /// INVALID_INSTRUMENT_METHOD_TYPE arrives as -1 and QUAD_INSTRUMENT_METHOD_TYPE as 0.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint="?CreateInstance@CExportedMethodEditorClient@@SAPAV1@H@Z", CallingConvention=CallingConvention.Cdecl)]
        public static extern IntPtr CreateInstance(int nInstrumentType);
		
        [DllImport(DLL_NAME, EntryPoint="?DestroyInstance@CExportedMethodEditorClient@@SAXPAV1@@Z", CallingConvention=CallingConvention.Cdecl)]
        public static extern void DestroyInstance(IntPtr ptr);
        
        /// <summary>
        /// Member functions use ThisCall, so the first IntPtr travels as the C++ this pointer and
        /// must be the value CreateInstance returned. The mangled signature takes and returns a
        /// double, and changing either type breaks the entry-point lookup.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint="?GetCollisionEnergyMin@CExportedMethodEditorClient@@QAENN@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern double GetCollisionEnergyMin(IntPtr ptr, double defaultValue);
        
        [DllImport(DLL_NAME, EntryPoint="?GetCollisionEnergyMax@CExportedMethodEditorClient@@QAENN@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern double GetCollisionEnergyMax(IntPtr ptr, double defaultValue);
        
        [DllImport(DLL_NAME, EntryPoint="?GetConeVoltageMin@CExportedMethodEditorClient@@QAENN@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern double GetConeVoltageMin(IntPtr ptr, double defaultValue);
        
        [DllImport(DLL_NAME, EntryPoint="?GetConeVoltageMax@CExportedMethodEditorClient@@QAENN@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern double GetConeVoltageMax(IntPtr ptr, double defaultValue);
        
        [DllImport(DLL_NAME, EntryPoint="?GetDwellTimeMin@CExportedMethodEditorClient@@QAENN@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern double GetDwellTimeMin(IntPtr ptr, double defaultValue);
        
        [DllImport(DLL_NAME, EntryPoint="?GetDwellTimeMax@CExportedMethodEditorClient@@QAENN@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern double GetDwellTimeMax(IntPtr ptr, double defaultValue);

        [DllImport(DLL_NAME, EntryPoint = "?GetInterScanDelayTimeMin@CExportedMethodEditorClient@@QAENN@Z", CallingConvention = CallingConvention.ThisCall)]
		public static extern double GetInterScanDelayTimeMin(IntPtr ptr, double defaultValue);

        [DllImport(DLL_NAME, EntryPoint = "?GetInterScanDelayTimeMax@CExportedMethodEditorClient@@QAENN@Z", CallingConvention = CallingConvention.ThisCall)]
		public static extern double GetInterScanDelayTimeMax(IntPtr ptr, double defaultValue);
            
        [DllImport(DLL_NAME, EntryPoint="?GetLowMass@CExportedMethodEditorClient@@QAENN@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern double GetLowMass(IntPtr ptr, double defaultValue);
        
        [DllImport(DLL_NAME, EntryPoint="?GetHighMass@CExportedMethodEditorClient@@QAENN@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern double GetHighMass(IntPtr ptr, double defaultValue);
        
        [DllImport(DLL_NAME, EntryPoint="?GetScanTimeMin@CExportedMethodEditorClient@@QAENN@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern double GetScanTimeMin(IntPtr ptr, double defaultValue);
        
        /// <summary>
        /// Both strings are marshalled as ANSI char pointers and the result as a 4-byte BOOL,
        /// matching the mangled signature that takes two const char pointers and returns int.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint="?ProfileExists@CExportedMethodEditorClient@@QAEHPBD0@Z", CallingConvention=CallingConvention.ThisCall)]
        public static extern bool ProfileExists(IntPtr ptr, String section, String key);
        
        /// <summary>
        /// Set by the constructor from CreateInstance and reset to IntPtr.Zero by Dispose; every
        /// wrapper passes it as the native object.
        /// </summary>
        private IntPtr methodEditorClientDllInstance = IntPtr.Zero;
        public MethodEditorClientAccessor(MSDefinitions.tagINSTRUMENT_METHOD_TYPE nInstrumentType)
        {
			methodEditorClientDllInstance = CreateInstance((int)nInstrumentType);
        }
        
        /// <summary>
        /// Releases the native object. Clearing the handle afterwards means later wrapper calls and
        /// a second Dispose pass IntPtr.Zero rather than the freed pointer.
        /// </summary>
        public virtual void Dispose()
        {
			DestroyInstance(methodEditorClientDllInstance);
            methodEditorClientDllInstance = IntPtr.Zero;
        }
        
        /// <summary>
        /// Each wrapper shares its name with an import, and the extra IntPtr argument makes the
        /// call bind to the static import instead of recursing.
        /// </summary>
        public Double GetConeVoltageMin(Double defaultValue)
        {
            return GetConeVoltageMin(methodEditorClientDllInstance, defaultValue);
        }
        
        public Double GetConeVoltageMax(Double defaultValue)
        {
            return GetConeVoltageMax(methodEditorClientDllInstance, defaultValue);
        }
        
        public Double GetCollisionEnergyMin(Double defaultValue)
        {
            return GetCollisionEnergyMin(methodEditorClientDllInstance, defaultValue);
        }
        
        public Double GetCollisionEnergyMax(Double defaultValue)
        {
            return GetCollisionEnergyMax(methodEditorClientDllInstance, defaultValue);
        }
        
        public Double GetDwellTimeMin(Double defaultValue)
        {
            return GetDwellTimeMin(methodEditorClientDllInstance, defaultValue);
        }
        
        public Double GetDwellTimeMax(Double defaultValue)
        {
            return GetDwellTimeMax(methodEditorClientDllInstance, defaultValue);
        }
        
        /// <summary>
        /// The mass limits map to the native GetLowMass and GetHighMass exports, not to identically
        /// named ones.
        /// </summary>
        public Double GetMassMin(Double defaultValue)
        {
            return GetLowMass(methodEditorClientDllInstance, defaultValue);
        }
        
        public Double GetMassMax(Double defaultValue)
        {
            return GetHighMass(methodEditorClientDllInstance, defaultValue);
        }

		public Double GetInterScanDelayTimeMin(Double defaultValue)
		{
			return GetInterScanDelayTimeMin(methodEditorClientDllInstance, defaultValue);
		}

		public Double GetInterScanDelayTimeMax(Double defaultValue)
		{
			return GetInterScanDelayTimeMax(methodEditorClientDllInstance, defaultValue);
		}

        public Double GetScanTimeMin(Double defaultValue)
        {
            return GetScanTimeMin(methodEditorClientDllInstance, defaultValue);
        }
        
        public bool ProfileExists(String section, String key)
        {
            return ProfileExists(methodEditorClientDllInstance, section, key);
        }
    }
}
