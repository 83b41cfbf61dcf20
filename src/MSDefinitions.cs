using System;
using System.Runtime.InteropServices;

namespace MassSpectrometerClassLibrary
{
	/// <summary>
    /// Summary description for MSDefinitions.
	/// </summary>
	public class MSDefinitions
	{
        /// <summary>
        /// Every import here and in MethodEditorClientAccessor binds to this one native library, so
        /// renaming it moves them all.
        /// </summary>
        public const String DLL_NAME = "ExportedAcquisitions.dll";
        #region Importations
        /// <summary>
        /// Entry points are C++ mangled names, so they must match the exported signature exactly;
        /// changing a parameter type on either side makes the call fail at load time with
        /// EntryPointNotFoundException. Each is a static __cdecl export (SA in the name), so each
        /// import is declared Cdecl.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "?ConvertTypeToString@CExportedAcquisitionFunction@@SAPBDW4DataFormat@@@Z", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ConvertszTypeToString(DataFormat nDataFormat);
        [DllImport(DLL_NAME, EntryPoint = "?ConvertTypeToString@CExportedAcquisitionFunction@@SAPBDW4FunctionType@@@Z", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ConvertszTypeToString(FunctionType ftType);
        [DllImport(DLL_NAME, EntryPoint = "?ConvertTypeToString@CExportedAcquisitionFunction@@SAPBDW4SIRModeType@@@Z", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ConvertszTypeToString(SIRModeType nSIRMode);
        [DllImport(DLL_NAME, EntryPoint = "?ConvertTypeToString@CExportedAcquisitionFunction@@SAPBDW4InstrumentIonMode@@@Z", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ConvertszTypeToString(InstrumentIonMode nIonMode);
        /// <summary>
        /// The mangled name lists a third parameter, a one-byte bool, which the wrapper passes as
        /// false.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "?ConvertTypeToString@CExportedAcquisitionFunction@@SAPBDW4InstrumentIonMode@@W4Polarity@@_N@Z", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ConvertszTypeToString(InstrumentIonMode nIonMode, Polarity nPolarity, [MarshalAs(UnmanagedType.I1)] bool bOption);
        [DllImport(DLL_NAME, EntryPoint = "?ConvertTypeToString@CExportedAcquisitionFunction@@SAPBDW4Polarity@@@Z", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ConvertszTypeToString(Polarity nPolarity);

        /// <summary>
        /// The text is handed in as ANSI input; the bool result is marshalled as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint="?ConvertStringToType@CExportedAcquisitionFunction@@SAHPBDAAW4InstrumentIonMode@@@Z", CallingConvention=CallingConvention.Cdecl)]
        public static extern bool ConvertStringToType(String strText, out InstrumentIonMode nIonMode);
        [DllImport(DLL_NAME, EntryPoint = "?ConvertStringToType@CExportedAcquisitionFunction@@SAHPBDAAW4Polarity@@@Z", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ConvertStringToType(String strText, out Polarity nPolarity);
        [DllImport(DLL_NAME, EntryPoint = "?ConvertStringToType@CExportedAcquisitionFunction@@SAHPBDAAW4DataFormat@@@Z", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ConvertStringToType(String strText, out DataFormat nDataFormat);
        [DllImport(DLL_NAME, EntryPoint="?ConvertStringToType@CExportedAcquisitionFunction@@SAHPBDAAW4FunctionType@@@Z", CallingConvention=CallingConvention.Cdecl)]
        public static extern bool ConvertStringToType(String strText, out FunctionType ftType);
        [DllImport(DLL_NAME, EntryPoint = "?ConvertStringToType@CExportedAcquisitionFunction@@SAHPBDAAW4SIRModeType@@@Z", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ConvertStringToType(String strText, out SIRModeType nSIRMode);
        [DllImport(DLL_NAME, EntryPoint = "?ConvertStringToType@CExportedAcquisitionFunction@@SAHPBDAAW4InstrumentIonMode@@AAW4Polarity@@@Z", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ConvertStringToType(String strText, out InstrumentIonMode nIonMode, out Polarity nPolarity);

        /// <summary>
        /// The native call returns an ANSI string that is copied to a managed string before the
        /// pointer is released; the copy must come first, since reading after the free touches
        /// released memory.
        /// </summary>
        public static String ConvertTypeToString(DataFormat nDataFormat)
        {
            IntPtr pntrStr = ConvertszTypeToString(nDataFormat);
            String str = Marshal.PtrToStringAnsi(pntrStr);
            // Releasing with FreeCoTaskMem requires the native side to have allocated the text
            // with the COM task allocator; a pointer to static storage would corrupt the heap
            // here.
            FreeCoTaskMem(pntrStr);
            return str;
        }
        public static String ConvertTypeToString(FunctionType ftType)
        {
            IntPtr pntrStr = ConvertszTypeToString(ftType);
            String str = Marshal.PtrToStringAnsi(pntrStr);
            FreeCoTaskMem(pntrStr);
            return str;
        }
        public static String ConvertTypeToString(SIRModeType nSIRMode)
        {
            IntPtr pntrStr = ConvertszTypeToString(nSIRMode);
            String str = Marshal.PtrToStringAnsi(pntrStr);
            FreeCoTaskMem(pntrStr);
            return str;
        }
        public static String ConvertTypeToString(InstrumentIonMode nIonMode)
        {
            IntPtr pntrStr = ConvertszTypeToString(nIonMode);
            String str = Marshal.PtrToStringAnsi(pntrStr);
            FreeCoTaskMem(pntrStr);
            return str;
        }
        public static String ConvertTypeToString(InstrumentIonMode nIonMode, Polarity nPolarity)
        {
            IntPtr pntrStr = ConvertszTypeToString(nIonMode, nPolarity, false);
            String str = Marshal.PtrToStringAnsi(pntrStr);
            FreeCoTaskMem(pntrStr);
            return str;
        }
        public static String ConvertTypeToString(Polarity nPolarity)
        {
            IntPtr pntrStr = ConvertszTypeToString(nPolarity);
            String str = Marshal.PtrToStringAnsi(pntrStr);
            FreeCoTaskMem(pntrStr);
            return str;
        }
        static private void FreeCoTaskMem(IntPtr p)
        {
            Marshal.FreeCoTaskMem(p);
        }

        #endregion

        /// MSENGIN_h Definitions
        /// **********************
        public static int MAX_FUNCTIONS	 =	32;
        /// <summary>
        /// These are public static fields rather than const, so any caller can change a limit at
        /// run time and later readers see the new value.
        /// </summary>
        public static int MAX_SIR_MASSES = 32;
        public static int MAX_MRM_MASSES = 32;
        public static int MAX_SIRMRM_MASSES = 32;
        public static int MAX_Y_FOCUS_VALUES			= 32;
        public static int MAX_Y_DEFLECT5_VALUES			= 32;
        public static int MAX_HEXRF_VALUES		        = 32;

        /// <summary>
        /// Also sizes the per-entry rule array in IonExportModeConfiguration, so changing it
        /// changes how many entries can be exported.
        /// </summary>
        public static int MAX_COLLISION_ENERGY_ENTRIES       = 5;
        public static int MAX_MAXIMUM_SENSITIVITY_MASSES     = 5;
        /// <summary>
        /// sizeof(long) is 8 in C#, so this is 8 - 5 = 3.
        /// </summary>
        public static int MAX_COLLISION_ENERGY_PACKING       = (sizeof(long) - MAX_COLLISION_ENERGY_ENTRIES);

        /// <summary>
        /// Upper limit for emitter ramps; at most two ramps are used for trapping.
        /// </summary>
        public static int MAX_EMITTER_RAMPS						= 2;	// Max is upto 2 PQ step trapping

        /// exported_data_structs.h Definitions
        /// ************************************
        // Function type storage.  (Needs to coincide with the List Control snapshot)
        public enum FunctionType
        {
            BASE_FUNCTION,
            TOF_MS_FUNCTION,		/* OLD NAME */
            MALDI_FUNCTION,		/* OLD NAME */
            MAGNET_SCAN_FUNCTION,
            VOLTAGE_SCAN_FUNCTION,
            VOLTAGE_SIR_FUNCTION,
            MAGNET_SIR_FUNCTION,
            B_E_FUNCTION,
            B2_E_FUNCTION,
            CONSTANT_NEUTRAL_LOSS_FUNCTION,
            MRM_FUNCTION,
            MIKES_FUNCTION,
            OA_TOF_MS_FUNCTION,		/* OLD NAME */
            OA_TOF_MSMS_FUNCTION,	/* OLD NAME */
            OA_TOF_SURVEY_FUNCTION,	/* OLD NAME */
            PEAK_MATCHING_FUNCTION,
            AUTOSPEC_TUNING_FUNCTION,
            TOF_MSMS_FUNCTION,
            TOF_PARENT_FUNCTION,
            TOF_SURVEY_FUNCTION,
            TOF_CALIBRATE_FUNCTION,
            SIR_CALIBRATION_FUNCTION,
            TOF_MANUAL_SURVEY_FUNCTION,
            RESOLUTION_CHECK_FUNCTION,
            QUAD_SIR_FUNCTION,
            QUAD_MRM_FUNCTION,
            QUAD_MS_SCANNING_FUNCTION,
            QUAD_MS2_SCANNING_FUNCTION,
            QUAD_PARENT_FUNCTION,
            QUAD_DAUGHTER_FUNCTION,
            QUAD_NEUTRAL_LOSS_FUNCTION,
            QUAD_NEUTRAL_GAIN_FUNCTION,
            QUAD_MS_STATIC_CAL_FUNCTION,
            QUAD_MS2_STATIC_CAL_FUNCTION,
            MALDI_LMC_FUNCTION,
            QUAD_AUTOTUNE_FUNCTION,
            QUAD_SURVEY_FUNCTION,
            QUATTROELITE_MS_FUNCTION,
            RELAY_TUNING_FUNCTION,
            QTOF3_MS_FUNCTION,
            ISOPROBE_TUNING_FUNCTION,
            ISOPROBE_ANALYSIS_FUNCTION,
            ISOPROBE_SCAN_FUNCTION,
            TOF_AUTO_MSMS_FUNCTION,
            MALDI_TOF_MS_FUNCTION,
            MALDI_TOF_MSMS_SWITCHING_FUNCTION,
            MALDI_SURVEY_FUNCTION,
            MALDI_MS_SCANNING_FUNCTION,
            MALDI_TOF_AUTO_MSMS_FUNCTION,
            QUAD_SET_UP_FUNCTION,
            ION_COUNTING_FUNCTION,
            MALDI_TOF_MSMS_FUNCTION,
            MALDI_LCMP_FUNCTION,
            MALDI_LCMP_SPOTTING_FUNCTION,
            MALDI_PSD_FUNCTION,
            AUTOSPEC_NRMS_FUNCTION,
            AUTOSPEC_MRM_QUAD_FUNCTION,
            AUTOSPEC_PRECURSOR_QUAD_FUNCTION,
            AUTOSPEC_PRODUCT_QUAD_FUNCTION,
            AUTOSPEC_MASS_LOSS_QUAD_FUNCTION,
            TOF_PRECURSOR_FUNCTION,
            TOF_EXPRESSION_FUNCTION,
            PID_PRODUCT_FUNCTION,
            PID_NEUTRAL_FUNCTION,
            QUAD_MS1_SCANNING_FUNCTION,
            /// <summary>
            /// Not a real function; it equals the count of the members above and serves as a bound.
            /// </summary>
            NUMBER_FUNCTION_TYPES
        };

        /// <summary>
        /// Declaration order gives PEAK_TOP 0 and PEAK_PROFILE 1; the native side uses the same
        /// numbers.
        /// </summary>
        public enum SIRModeType
        {
            PEAK_TOP, 		// Top of selected peak only
            PEAK_PROFILE	// Profile of mass along selected peak
        }
 
        // For an Epcas instrument, identify the actual type of instrument it is
        // Upper three bits represent the basic instrument (0=Generic)
        // Lower four bits represent varients of basic instrument - ie. 0x04 is Ultima bottom entry and 0x05 is Ultima top entry 
        public enum EpcasInstrumentType
        {
            EPCAS_NO_INSTRUMENT                          = -1,                              	// Not connected to a PC adminstrator
            EPCAS_GENERIC_INSTRUMENT                     = 0,    							// Connected to a standard EP/CAS system

            EPCAS_ZMD_INSTRUMENT                         = EPCAS_GENERIC_INSTRUMENT + 1,
            EPCAS_QUATTRO_LC_INSTRUMENT                  = EPCAS_GENERIC_INSTRUMENT + 2,
            EPCAS_ULTIMA_INSTRUMENT                		 = EPCAS_GENERIC_INSTRUMENT + 3,     // TOP/BOTTOM ENTRY detected by pressing the lock mass pushbutton at switch on
            EPCAS_DUMMY_INSTRUMENT                       = EPCAS_GENERIC_INSTRUMENT + 4,		// DUMMY INSTRUMENT for source code regression
            EPCAS_SOLO2_INSTRUMENT                       = EPCAS_GENERIC_INSTRUMENT + 5,
            EPCAS_PHOENIX_INSTRUMENT                     = EPCAS_GENERIC_INSTRUMENT + 6,
            EPCAS_QTOF_INSTRUMENT                        = EPCAS_GENERIC_INSTRUMENT + 7,
            EPCAS_QTOF3_ION_TUNNEL_INSTRUMENT            = EPCAS_GENERIC_INSTRUMENT + 8,
            EPCAS_ULTIMA_HVHEX_INSTRUMENT                = EPCAS_GENERIC_INSTRUMENT + 9,		// TOP/BOTTOM ENTRY detected by pressing the lock mass pushbutton at switch on
            EPCAS_ULTIMA_TUNNEL_INSTRUMENT               = EPCAS_GENERIC_INSTRUMENT + 10,	// ULTIMA ION TUNNEL SOURCE (not on mass lynx yet)
            EPCAS_QTOF3_MALDI_INSTRUMENT                 = EPCAS_GENERIC_INSTRUMENT + 11,
            EPCAS_QTOF3_MALDI_ESI_INSTRUMENT             = EPCAS_GENERIC_INSTRUMENT + 12,
            EPCAS_QTOF3_ULTIMA_INSTRUMENT                = EPCAS_GENERIC_INSTRUMENT + 13,	// TOP/BOTTOM ENTRY detected by pressing the lock mass pushbutton at switch on
            EPCAS_QTOF1_INSTRUMENT                       = EPCAS_GENERIC_INSTRUMENT + 14,
            EPCAS_QTOFX_ULTIMA_INSTRUMENT                = EPCAS_GENERIC_INSTRUMENT + 15,   // TOP/BOTTOM ENTRY detected by pressing the lock mass pushbutton at switch on
            EPCAS_QTOFX_ION_TUNNEL_INSTRUMENT            = EPCAS_GENERIC_INSTRUMENT + 16,
            EPCAS_ULTIMA_CELL_TUNNEL_INSTRUMENT          = EPCAS_GENERIC_INSTRUMENT + 17,	// TOP/BOTTOM ENTRY detected by pressing the lock mass pushbutton at switch on
            EPCAS_QUATTRO_PREMIER_INSTRUMENT             = EPCAS_GENERIC_INSTRUMENT + 18,
            EPCAS_LCT2_INSTRUMENT                        = EPCAS_GENERIC_INSTRUMENT + 19, // LCT Connects to Link instrument
            EPCAS_AUTOSPEC_INSTRUMENT                    = EPCAS_GENERIC_INSTRUMENT + 20, // AutoSpec Connects to Link instrument
            EPCAS_AUTOSPEC_QUAD_INSTRUMENT               = EPCAS_GENERIC_INSTRUMENT + 21, // AutoSpec Connects to Quad Link instrument
            EPCAS_QUATTROGC_INSTRUMENT                   = EPCAS_GENERIC_INSTRUMENT + 22, // Quattro GC
            EPCAS2_QTOF_PREMIER_INSTRUMENT               = EPCAS_GENERIC_INSTRUMENT + 23, // NEW QTOFPREMIER has different API
            EPCAS2_QTOF_PREMIER_MALDI_INSTRUMENT         = EPCAS_GENERIC_INSTRUMENT + 24, // NEW QTOFPREMIER with MALDI has different API
			PCI_TRINITY_SQD_INSTRUMENT					 = EPCAS_GENERIC_INSTRUMENT + 25,
			PCI_TRINITY_TQD_INSTRUMENT					 = EPCAS_GENERIC_INSTRUMENT + 26,
			PCI_TRINITY_GCD_INSTRUMENT					 = EPCAS_GENERIC_INSTRUMENT + 27,
			PCI_TRINITY_3100_INSTRUMENT					 = EPCAS_GENERIC_INSTRUMENT + 28,
			EPCAS2_SPITFIRE_INSTRUMENT					 = EPCAS_GENERIC_INSTRUMENT + 29,
            /// <summary>
            /// Count marker, one past the last instrument code, so it equals 30.
            /// </summary>
            EPCAS_NUM_INSTRUMENT_TYPES
        }

        /// <summary>
        /// Codes run from 0 in declaration order and cross to the native converters as integers.
        /// </summary>
        public enum DataFormat
        {
	        CENTROID,						// Used for Centroided Raw Data
            CONTINUUM,						// Used for Continuum Raw Data
            MCA,							// Used for both Centroided and Continuum Raw Data
            ANALOG,							// Used for Analog Data
            LONG_CONTINUUM,					// Used for Long Continuum (43 Bit) Data
        }

        public enum MultipleIonMode
        {
            /// <summary>
            /// Minus one means the mode is not yet known; the real modes then start at 0.
            /// </summary>
            NOT_INITIALISED = -1,
            NO_MULTIPLE,
            DUAL_ESCI,
            DUAL_APPI
        }

        public enum AcqStatusInfoType
        {
            ACQ_STATUS_INFO_SOLVENT_DELAY, // Set as soon as we know that; don't change
            ACQ_STATUS_INFO_WAITING_FOR_INLET_START, // Set as soon as we know that; don't change
            ACQ_STATUS_INFO_ACQUIRING // Typically used in cases like detector start delay
        }

        /// <summary>
        /// Only INVALID is given an explicit value, so QUAD is 0 and every later member counts up
        /// from there.
        /// </summary>
        public enum tagINSTRUMENT_METHOD_TYPE
        {
            INVALID_INSTRUMENT_METHOD_TYPE = -1,
            QUAD_INSTRUMENT_METHOD_TYPE,
            QUATTROELITE_INSTRUMENT_METHOD_TYPE,
            EPCAS_INSTRUMENT_METHOD_TYPE,
            PHOENIX_INSTRUMENT_METHOD_TYPE,
            CYCLONE_INSTRUMENT_METHOD_TYPE,
            AUTOSPEC_INSTRUMENT_METHOD_TYPE,
            RELAY_INSTRUMENT_METHOD_TYPE,
            SOLO_INSTRUMENT_METHOD_TYPE,
            LCT_INSTRUMENT_METHOD_TYPE,
            GCT_INSTRUMENT_METHOD_TYPE,
            QTOF3_INSTRUMENT_METHOD_TYPE,
            MALDI_INSTRUMENT_METHOD_TYPE,
            MALDIMICRO_INSTRUMENT_METHOD_TYPE,
            MALDITOF_INSTRUMENT_METHOD_TYPE,
            MILLENIUMZQ_INSTRUMENT_METHOD_TYPE,
            QUATTRO_T_WAVE_INSTRUMENT_METHOD_TYPE,
            LCT2_INSTRUMENT_METHOD_TYPE,
            QUATTROGC_INSTRUMENT_METHOD_TYPE,
            QTOFX_INSTRUMENT_METHOD_TYPE,
			TRINITY_SINGLE_INSTRUMENT_METHOD_TYPE,
			TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE,
			TRINITY_GC_INSTRUMENT_METHOD_TYPE,
			SPITFIRE_INSTRUMENT_METHOD_TYPE,
			VULCAN_INSTRUMENT_METHOD_TYPE
        }

        /// <summary>
        /// Explicit values keep the numbers passed to the native side fixed even if the members are
        /// reordered.
        /// </summary>
        public enum Polarity
        {
            NEGATIVE = 0,
            POSITIVE = 1
        }
        
        public enum InstrumentIonMode
        {
            ES_MODE = 0,
            API_MODE,
            LDI_MODE,
            EI_MODE,
            FI_MODE,
            CI_MODE,
            FAB_MODE,
            TSP_MODE,
            ICP_MODE,
            FD_MODE,
            APPI_MODE,
            /// <summary>
            /// Counts the real modes ES through APPI, so it equals 11; NULL_MODE follows at 12 and
            /// is not counted.
            /// </summary>
            IIM__COUNT,
            NULL_MODE
        }

        /// <summary>
        /// Value 3 is skipped and MAIN_ION_AND_RATIO_IONS_MODE is pinned at 4, so a cast from 3
        /// gives a value outside the named members.
        /// </summary>
        public enum IonExportMode
        {
            ALL_IONS_MODE,
            MAIN_ION_ONLY_MODE,
            MAIN_ION_AND_FIRST_TARGET_ION_MODE,
            MAIN_ION_AND_RATIO_IONS_MODE=4
        }

    }
}
