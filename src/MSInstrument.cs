/*
 * Builds the description of one mass-spectrometer instrument that method-editing code works from:
 * its name, title, description and type, the function types it offers, its allowed ion modes and
 * their display order, and numeric bounds for timing, voltage and mass parameters. Each
 * constructor first settles the identity, either from registry values read through RegistryMgr or
 * from its arguments. It then runs one load pass that empties the lists and refills them from
 * switches on InstrumentType, and can overwrite the default bounds with limits from
 * MethodEditorClientAccessor. The type has to be final before that pass, because every fill and
 * the ion-mode sorter branch on it. The sorter is handed to the ion-mode map and reads
 * InstrumentType again each time it is called.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using static MassSpectrometerClassLibrary.MSDefinitions;
using UtilityClassLibrary;
using UtilityClassLibrary.Logger;

namespace MassSpectrometerClassLibrary
{
    public class MSInstrument : IDisposable
    {
        #region Declarations
        /// <summary>
        /// Registry value names. INSTRUMENT_NAME, INSTRUMENT_TITLE and CONSOLE_EXE are read from
        /// the key RegistryMgr opens for the empty path, and INSTRUMENT_TYPE is read under the
        /// METHODEDITOR_INSTRUMENT subkey, the same key the "Instrument Config" lookups use. The
        /// fields are static and writable, so assigning one changes what every later Initialise
        /// call reads.
        /// </summary>
        public static string INSTRUMENT_TITLE = "Instrument";
        public static string INSTRUMENT_NAME = "InstrumentName";
        public static string INSTRUMENT_TYPE = "Type";
        public static string CONSOLE_EXE = "ConsoleExe";
        public static string METHODEDITOR_INSTRUMENT = "MethodEditor\\Instrument";

        /// <summary>
        /// Every registry read in the class goes through this manager. The path constructor roots
        /// it at regHomePath and the others pass null. Each load method opens
        /// METHODEDITOR_INSTRUMENT through it, so it has to exist before LoadInstrumentData runs.
        /// </summary>
        RegistryMgr regMgr = null;

        /// <summary>
        /// Unless a constructor or Initialise replaces it, the load pass takes the INVALID
        /// branches. Those allow every function type and every known ion mode and set the widest
        /// possible bounds.
        /// </summary>
        tagINSTRUMENT_METHOD_TYPE nInstrumentType = tagINSTRUMENT_METHOD_TYPE.INVALID_INSTRUMENT_METHOD_TYPE;
        string sInstrumentName = "";
        string sInstrumentTitle = "";
        string sInstrumentDescription = "";

        /// <summary>
        /// Both objects are created once per instance and never replaced. The load pass refills
        /// them in place, so references taken from IonModes and Config keep pointing at the live
        /// data.
        /// </summary>
        MSIonModeMap ionModes = new MSIonModeMap();
        MSInstrumentConfig config = new MSInstrumentConfig();

        /// <summary>
        /// The public field and the FunctionTypes property expose the same list object, so changes
        /// a caller makes are seen by SupportsMRM and emptied by Clean. Its order is the order of
        /// the Add calls in the matching branch of LoadInstrumentFunctionTypes.
        /// </summary>
        public List<FunctionType> functionTypes = new List<FunctionType>();
        #endregion

        #region Accessors
        /// <summary>
        /// Setting this after construction does not rerun the load pass, so function types, ion
        /// modes and bounds stay those of the earlier type. SortAllowedIonModes, however, reads the
        /// new value whenever the ion-mode map calls it, so sorting follows the new type.
        /// </summary>
        public tagINSTRUMENT_METHOD_TYPE InstrumentType
        {
            get { return nInstrumentType; }
            set { nInstrumentType = value; }
        }
        public string InstrumentName
        {
            get { return sInstrumentName; }
            set { sInstrumentName = value; }
        }
        public string InstrumentTitle
        {
            get { return sInstrumentTitle; }
            set { sInstrumentTitle = value; }
        }
        public string InstrumentDescription
        {
            get { return sInstrumentDescription; }
            set { sInstrumentDescription = value; }
        }
        /// <summary>
        /// Returns the live map whose AllowedIonModeSorter is SortAllowedIonModes, so sorting done
        /// through this map depends on the current InstrumentType.
        /// </summary>
        public MSIonModeMap IonModes
        {
            get { return ionModes; }
        }
        public MSInstrumentConfig Config
        {
            get { return config; }
        }
        public List<FunctionType> FunctionTypes
        {
            get { return functionTypes; }
        }
        #endregion

        #region CTOR
        /// <summary>
        /// Reads identity from the registry below regHomePath, then loads only per-type defaults.
        /// </summary>
        public MSInstrument(string regHomePath)
        {
            // The manager has to be created first because Initialise reads every identity value
            // through regMgr.
            regMgr = new RegistryMgr(regHomePath);
            Initialise(regHomePath);
            // Passing false means MethodEditorClientAccessor is never opened on this path.
            LoadInstrumentData(false);
        }
        /// <summary>
        /// Identity comes straight from the arguments and no identity values are read from the
        /// registry. A null-rooted manager is still created because the QTOF3, QTOFX and AUTOSPEC
        /// branches of the load pass read "Instrument Config" through it.
        /// </summary>
        public MSInstrument(string instrumentName, string instrumentTitle, string instrumentDescription, tagINSTRUMENT_METHOD_TYPE instrumentType)
        {
            regMgr = new RegistryMgr(null);
            sInstrumentName = instrumentName;
            sInstrumentTitle = instrumentTitle;
            nInstrumentType = instrumentType;
            sInstrumentDescription = instrumentDescription;

            LoadInstrumentData(false);
        }
        /// <summary>
        /// When true, identity is read from the registry and the accessor's limits overwrite the
        /// defaults. When false, the type stays INVALID, so every function type and known ion mode
        /// is allowed and every range spans its full type range.
        /// </summary>
        public MSInstrument(bool loadFromRegistry)
        {
            regMgr = new RegistryMgr(null);
            if (loadFromRegistry)
            {
                Initialise(null);
            }
            // The same flag decides both whether identity is read and whether instrument-specific
            // limits are applied, so through this constructor the two cannot be chosen separately.
            LoadInstrumentData(loadFromRegistry);
        }
        #endregion

        #region Implementation of Interface IDisposable
        /// <summary>
        /// Delegates to Clean. Config and the registry manager are not touched here.
        /// </summary>
        public void Dispose()
        {
            Clean();
        }
        #endregion;

        #region Internals
        /// <summary>
        /// Empties the function-type list in place and disposes the ion-mode map.
        /// LoadInstrumentData calls it first so a load does not append to earlier function types.
        /// Config is not reset, so any bound field that a type's branch does not set keeps its
        /// current value.
        /// </summary>
        public void Clean()
        {
            functionTypes.Clear();
            ionModes.Dispose();
        }
        /// <summary>
        /// Reads name and title from the root key, using "Unknown" as the fallback, derives the
        /// description from the console command line, and reads the type from the
        /// METHODEDITOR_INSTRUMENT subkey.
        /// </summary>
        void Initialise(string regHomePath)
        {
            RegistryKey regKey = regMgr.GetRegKey("");
            InstrumentName = regMgr.GetString(regKey, INSTRUMENT_NAME, "Unknown");
            InstrumentTitle = regMgr.GetString(regKey, INSTRUMENT_TITLE, "Unknown");

            // The title is the description unless the console command line carries the marker
            // handled below.
            InstrumentDescription = InstrumentTitle;
            string consoleExe = regMgr.GetString(regKey, CONSOLE_EXE, "Unknown");
            // A null or empty command line leaves the description equal to the title.
            if (!string.IsNullOrEmpty(consoleExe))
            {
                string initialFormMarker = "InitialForm=";
                int initialFormIndex = consoleExe.IndexOf(initialFormMarker);
                if (initialFormIndex > -1)
                {
                    // The text after the first occurrence of the marker, up to the end of the
                    // string, becomes the description with every double quote removed. For
                    // example, app.exe /x InitialForm="Tune Page" gives Tune Page.
                    string initialForm = consoleExe.Substring(initialFormIndex + initialFormMarker.Length);
                    initialForm = initialForm.Replace("\"", "");
                    InstrumentDescription = initialForm;
                }
            }

            // regKey is switched to the subkey here, and INSTRUMENT_TYPE is looked up only there.
            regKey = regMgr.GetRegKey(METHODEDITOR_INSTRUMENT);
            try
            {
                // The stored integer is cast to the enum without a range check, so a number with
                // no named member reaches the load switches and falls into their default branches.
                // If GetInt throws FormatException or ArgumentException, InstrumentType keeps its
                // earlier value. Any other exception leaves the constructor.
                InstrumentType = (tagINSTRUMENT_METHOD_TYPE)regMgr.GetInt(regKey, INSTRUMENT_TYPE, -1);
            }
            catch (FormatException)
            {
            }
            catch (ArgumentException)
            {
            }
        }
        /// <summary>
        /// Any exception is logged through LOGGER and rethrown, so a failed load aborts the
        /// constructor. Failures inside LoadInstrumentSpecificConfiguration are caught there and
        /// never reach this handler.
        /// </summary>
        void LoadInstrumentData(bool loadSpecificConfiguration)
        {
            try
            {
                // Clearing first keeps function types from being appended on top of an earlier
                // fill.
                Clean();

                // None of the three fills reads what another produced. All three branch only on
                // InstrumentType and the registry.
                LoadInstrumentFunctionTypes();
                LoadInstrumentIonModes();
                LoadInstrumentConfiguration(loadSpecificConfiguration);
            }
            catch (Exception excp)
            {
                LOGGER.HandleException(excp);
                throw;
            }
        }

        void LoadInstrumentConfiguration(bool loadSpecificConfiguration)
        {
            // Defaults have to be written first because each accessor getter receives the current
            // default as its argument.
            LoadInstrumentDefaultConfiguration();
            if (loadSpecificConfiguration)
            {
                LoadInstrumentSpecificConfiguration();
            }
        }
        /// <summary>
        /// Opens an accessor for InstrumentType and overwrites the minimum of FunctionScanTime plus
        /// both ends of the inter-scan, collision energy, cone voltage, mass and dwell ranges.
        /// FunctionScanTime.Max, InterChannelDelay and MaximumAllowedFunctions keep their defaults.
        /// Results are cast to int for collision energy and cone voltage, and to float for the
        /// others.
        /// </summary>
        void LoadInstrumentSpecificConfiguration()
        {
            MethodEditorClientAccessor clientAccessor = null;
            try
            {
                clientAccessor = new MethodEditorClientAccessor(InstrumentType);

                config.FunctionScanTime.Min = (float)clientAccessor.GetScanTimeMin(config.FunctionScanTime.Min);

                config.FunctionInterScanTime.Min = (float)clientAccessor.GetInterScanDelayTimeMin(config.FunctionInterScanTime.Min);
                config.FunctionInterScanTime.Max = (float)clientAccessor.GetInterScanDelayTimeMax(config.FunctionInterScanTime.Max);

                config.CollisionEnergy.Min = (int)clientAccessor.GetCollisionEnergyMin(config.CollisionEnergy.Min);
                config.CollisionEnergy.Max = (int)clientAccessor.GetCollisionEnergyMax(config.CollisionEnergy.Max);

                config.ConeVoltage.Min = (int)clientAccessor.GetConeVoltageMin(config.ConeVoltage.Min);
                config.ConeVoltage.Max = (int)clientAccessor.GetConeVoltageMax(config.ConeVoltage.Max);

                config.MassValue.Min = (float)clientAccessor.GetMassMin(config.MassValue.Min);
                config.MassValue.Max = (float)clientAccessor.GetMassMax(config.MassValue.Max);

                config.DwellTime.Min = (float)clientAccessor.GetDwellTimeMin(config.DwellTime.Min);
                config.DwellTime.Max = (float)clientAccessor.GetDwellTimeMax(config.DwellTime.Max);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so construction continues. Bounds
                // assigned before the failing call keep their new values and the rest keep
                // defaults. For example, if GetConeVoltageMin throws, scan time, inter-scan time
                // and collision energy are updated, while cone voltage, mass and dwell stay at the
                // per-type defaults.
                LOGGER.HandleException(ex);
            }
            finally
            {
                // The accessor is disposed whether or not loading failed. The null check covers an
                // exception thrown by its constructor.
                if (clientAccessor != null)
                {
                    clientAccessor.Dispose();
                }
            }
        }
        /// <summary>
        /// Writes the fixed bounds for each instrument type. Types with no case, and the AUTOSPEC
        /// case, set nothing, so config keeps its earlier values. MaximumAllowedFunctions is set
        /// only in some branches and is otherwise left as it was.
        /// </summary>
        void LoadInstrumentDefaultConfiguration()
        {
            RegistryKey regKey = regMgr.GetRegKey(METHODEDITOR_INSTRUMENT);
            switch (InstrumentType)
            {
                case tagINSTRUMENT_METHOD_TYPE.QUATTROELITE_INSTRUMENT_METHOD_TYPE:
                    // Differs from the QUAD and SOLO branch only by an InterChannelDelay minimum
                    // of 0.005 instead of 0.010, and by not setting MaximumAllowedFunctions.
                    config.DwellTime.Set(0.020F, 200.0F);
                    config.MassValue.Set(2.0, 4000.0);
                    config.FunctionScanTime.Set(0.010F, 200.0F);
                    config.FunctionInterScanTime.Set(0.010F, 10.0F);
                    config.ConeVoltage.Set(0, 350);
                    config.CollisionEnergy.Set(0, 250);
                    config.InterChannelDelay.Set(0.005D, double.MaxValue);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.QUAD_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.SOLO_INSTRUMENT_METHOD_TYPE:
                    config.DwellTime.Set(0.020F, 200.0F);
                    config.MassValue.Set(2.0, 4000.0);
                    config.FunctionScanTime.Set(0.010F, 200.0F);
                    config.FunctionInterScanTime.Set(0.010F, 10.0F);
                    config.ConeVoltage.Set(0, 350);
                    config.CollisionEnergy.Set(0, 250);
                    config.InterChannelDelay.Set(0.010D, double.MaxValue);
                    config.MaximumAllowedFunctions = 32;
                    break;

                case tagINSTRUMENT_METHOD_TYPE.QUATTROGC_INSTRUMENT_METHOD_TYPE:
                    // Same as the QUATTROELITE branch except for a dwell-time minimum of 0.010
                    // instead of 0.020.
                    config.DwellTime.Set(0.010F, 200.0F);
                    config.MassValue.Set(2.0, 4000.0);
                    config.FunctionScanTime.Set(0.010F, 200.0F);
                    config.FunctionInterScanTime.Set(0.010F, 10.0F);
                    config.ConeVoltage.Set(0, 350);
                    config.CollisionEnergy.Set(0, 250);
                    config.InterChannelDelay.Set(0.005D, double.MaxValue);
                    break;

                // Same values as QUATTROELITE, plus a limit of 32 functions.
                case tagINSTRUMENT_METHOD_TYPE.QUATTRO_T_WAVE_INSTRUMENT_METHOD_TYPE:
                    config.DwellTime.Set(0.020F, 200.0F);
                    config.MassValue.Set(2.0, 4000.0);
                    config.FunctionScanTime.Set(0.010F, 200.0F);
                    config.FunctionInterScanTime.Set(0.010F, 10.0F);
                    config.ConeVoltage.Set(0, 350);
                    config.CollisionEnergy.Set(0, 250);
                    config.InterChannelDelay.Set(0.005D, double.MaxValue);
                    config.MaximumAllowedFunctions = 32;
                    break;

                // Compared with QTOFX, the only difference is the cone voltage maximum: 200 here
                // instead of 350.
                case tagINSTRUMENT_METHOD_TYPE.QTOF3_INSTRUMENT_METHOD_TYPE:
                    config.DwellTime.Set(0.020F, 200.0F);
                    config.MassValue.Set(2.0, 4000.0);
                    config.FunctionScanTime.Set(0.010F, 200.0F);
                    config.FunctionInterScanTime.Set(0.010F, 10.0F);
                    config.ConeVoltage.Set(0, 200);
                    config.CollisionEnergy.Set(0, 250);
                    config.InterChannelDelay.Set(0.010D, double.MaxValue);

                    EpcasInstrumentType epcasInstType = (EpcasInstrumentType)regMgr.GetInt(regKey, "Instrument Config", 0);
                    switch (epcasInstType)
                    {
                        case EpcasInstrumentType.EPCAS_QTOF3_MALDI_INSTRUMENT:
                        case EpcasInstrumentType.EPCAS_QTOF3_MALDI_ESI_INSTRUMENT:
                            break;
                    }

                    break;

                case tagINSTRUMENT_METHOD_TYPE.QTOFX_INSTRUMENT_METHOD_TYPE:
                    config.DwellTime.Set(0.020F, 200.0F);
                    config.MassValue.Set(2.0, 4000.0);
                    config.FunctionScanTime.Set(0.010F, 200.0F);
                    config.FunctionInterScanTime.Set(0.010F, 10.0F);
                    config.ConeVoltage.Set(0, 350);
                    config.CollisionEnergy.Set(0, 250);
                    config.InterChannelDelay.Set(0.010D, double.MaxValue);

                    epcasInstType = (EpcasInstrumentType)regMgr.GetInt(regKey, "Instrument Config", 0);
                    switch (epcasInstType)
                    {
                        case EpcasInstrumentType.EPCAS2_QTOF_PREMIER_INSTRUMENT:
                        case EpcasInstrumentType.EPCAS2_QTOF_PREMIER_MALDI_INSTRUMENT:
                            break;
                    }

                    break;

                // Sets no bounds, so every config range keeps whatever value it already had.
                case tagINSTRUMENT_METHOD_TYPE.AUTOSPEC_INSTRUMENT_METHOD_TYPE:
                    epcasInstType = (EpcasInstrumentType)regMgr.GetInt(regKey, "Instrument Config", 0);
                    switch (epcasInstType)
                    {
                        case EpcasInstrumentType.EPCAS_AUTOSPEC_QUAD_INSTRUMENT:
                            break;
                    }
                    break;

                case tagINSTRUMENT_METHOD_TYPE.PHOENIX_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.MILLENIUMZQ_INSTRUMENT_METHOD_TYPE:
                    // Allows a dwell-time minimum of 0.0001, far below the 0.020 used by the
                    // quadrupole branches.
                    config.DwellTime.Set(0.0001F, 200.0F);
                    config.MassValue.Set(2.0, 4000.0);
                    config.FunctionScanTime.Set(0.010F, 200.0F);
                    config.FunctionInterScanTime.Set(0.010F, 10.0F);
                    config.ConeVoltage.Set(0, 350);
                    config.CollisionEnergy.Set(0, 250);
                    config.InterChannelDelay.Set(0.005D, double.MaxValue);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.TRINITY_SINGLE_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_GC_INSTRUMENT_METHOD_TYPE:
                    // Shared by all three Trinity types. InterChannelDelay gets a lower bound of
                    // -1.0, and the function limit is 32 unless the tandem check below raises it.
                    config.DwellTime.Set(0.0001F, 200.0F);
                    config.MassValue.Set(2.0, 4000.0);
                    config.FunctionScanTime.Set(0.010F, 200.0F);
                    config.FunctionInterScanTime.Set(0.010F, 10.0F);
                    config.ConeVoltage.Set(0, 350);
                    config.CollisionEnergy.Set(0, 250);
                    config.InterChannelDelay.Set(-1.0D, double.MaxValue);
                    config.MaximumAllowedFunctions = 32;
                    // This runs after the shared assignment of 32, so only TRINITY_TANDEM ends up
                    // with 512.
                    if (InstrumentType == tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE)
                        config.MaximumAllowedFunctions = 512;
                    break;

                case tagINSTRUMENT_METHOD_TYPE.VULCAN_INSTRUMENT_METHOD_TYPE:
                    // Tighter than the other branches: mass up to 2048, cone voltage up to 150,
                    // collision energy up to 120, with smaller minimums for dwell, scan and
                    // inter-scan time.
                    config.DwellTime.Set(0.0010F, 200.0F);
                    config.MassValue.Set(2.0, 2048.0);
                    config.FunctionScanTime.Set(0.0010F, 200.0F);
                    config.FunctionInterScanTime.Set(0.0030F, 10.0F);
                    config.ConeVoltage.Set(0, 150);
                    config.CollisionEnergy.Set(0, 120);
                    config.InterChannelDelay.Set(-1.0D, double.MaxValue);
                    config.MaximumAllowedFunctions = 512;
                    break;

                case tagINSTRUMENT_METHOD_TYPE.SPITFIRE_INSTRUMENT_METHOD_TYPE:
                    // Same mass and collision-energy limits as VULCAN, but cone voltage reaches
                    // 200 and the dwell, scan and inter-scan minimums are larger.
                    config.DwellTime.Set(0.0030F, 200.0F);
                    config.MassValue.Set(2.0, 2048.0);
                    config.FunctionScanTime.Set(0.0050F, 200.0F);
                    config.FunctionInterScanTime.Set(0.0100F, 10.0F);
                    config.ConeVoltage.Set(0, 200);
                    config.CollisionEnergy.Set(0, 120);
                    config.InterChannelDelay.Set(-1.0D, double.MaxValue);
                    config.MaximumAllowedFunctions = 512;
                    break;

                case tagINSTRUMENT_METHOD_TYPE.INVALID_INSTRUMENT_METHOD_TYPE:
                    // Each range spans the full range of its numeric type, so any value passes a
                    // check against these bounds. The mass and timing ranges use Single limits,
                    // even where other branches pass double literals.
                    config.DwellTime.Set(Single.MinValue, Single.MaxValue);
                    config.MassValue.Set(Single.MinValue, Single.MaxValue);
                    config.FunctionScanTime.Set(Single.MinValue, Single.MaxValue);
                    config.FunctionInterScanTime.Set(Single.MinValue, Single.MaxValue);
                    config.ConeVoltage.Set(Int32.MinValue, Int32.MaxValue);
                    config.CollisionEnergy.Set(Int32.MinValue, Int32.MaxValue);
                    config.InterChannelDelay.Set(double.MinValue, double.MaxValue);
                    config.MaximumAllowedFunctions = 512;
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Registers the allowed ion modes for the type and, for the ES/API/APPI group, one invalid
        /// combination. At the end it attaches the sorter.
        /// </summary>
        void LoadInstrumentIonModes()
        {
            RegistryKey regKey = regMgr.GetRegKey(METHODEDITOR_INSTRUMENT);
            // Built for every type, but handed to the map only in the first branch.
            List<InstrumentIonMode> invalidIonModes = new List<InstrumentIonMode>();
            invalidIonModes.Add(InstrumentIonMode.APPI_MODE);
            invalidIonModes.Add(InstrumentIonMode.ES_MODE);

            switch (InstrumentType)
            {
                case tagINSTRUMENT_METHOD_TYPE.QUAD_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.QUATTROELITE_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.PHOENIX_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.SOLO_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.MILLENIUMZQ_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.QUATTRO_T_WAVE_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_SINGLE_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_GC_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.SPITFIRE_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.VULCAN_INSTRUMENT_METHOD_TYPE:
                    // Same six modes, in the same order, as the first branch of
                    // SortAllowedIonModes. That sorter throws if its input lacks any of them, so a
                    // change to one list must be made in the other as well.
                    ionModes.AddAllowedIonMode(MSIonModeMap.ES_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.ES_MODE_NEGATIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.API_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.API_MODE_NEGATIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.APPI_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.APPI_MODE_NEGATIVE);
                    ionModes.AddInvalidIonModeCombination(invalidIonModes);
                    break;

                // Four EI/CI modes and no invalid combination. This matches the QUATTROGC list in
                // the sorter.
                case tagINSTRUMENT_METHOD_TYPE.QUATTROGC_INSTRUMENT_METHOD_TYPE:
                    ionModes.AddAllowedIonMode(MSIonModeMap.EI_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.EI_MODE_NEGATIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.CI_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.CI_MODE_NEGATIVE);
                    break;

                // The QTOF3 and QTOFX branches add no allowed ion modes in this method.
                case tagINSTRUMENT_METHOD_TYPE.QTOF3_INSTRUMENT_METHOD_TYPE:
                    EpcasInstrumentType epcasInstType = (EpcasInstrumentType)regMgr.GetInt(regKey, "Instrument Config", 0);
                    switch (epcasInstType)
                    {
                        case EpcasInstrumentType.EPCAS_QTOF3_MALDI_INSTRUMENT:
                        case EpcasInstrumentType.EPCAS_QTOF3_MALDI_ESI_INSTRUMENT:
                            break;
                    }
                    break;

                case tagINSTRUMENT_METHOD_TYPE.QTOFX_INSTRUMENT_METHOD_TYPE:
                    epcasInstType = (EpcasInstrumentType)regMgr.GetInt(regKey, "Instrument Config", 0);
                    switch (epcasInstType)
                    {
                        case EpcasInstrumentType.EPCAS2_QTOF_PREMIER_INSTRUMENT:
                        case EpcasInstrumentType.EPCAS2_QTOF_PREMIER_MALDI_INSTRUMENT:
                            break;
                    }
                    break;

                case tagINSTRUMENT_METHOD_TYPE.AUTOSPEC_INSTRUMENT_METHOD_TYPE:
                    // These twelve modes match the AUTOSPEC list in SortAllowedIonModes.
                    ionModes.AddAllowedIonMode(MSIonModeMap.EI_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.EI_MODE_NEGATIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.CI_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.CI_MODE_NEGATIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.FI_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.FI_MODE_NEGATIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.FD_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.FD_MODE_NEGATIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.API_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.API_MODE_NEGATIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.ES_MODE_POSITIVE);
                    ionModes.AddAllowedIonMode(MSIonModeMap.ES_MODE_NEGATIVE);
                    epcasInstType = (EpcasInstrumentType)regMgr.GetInt(regKey, "Instrument Config", 0);
                    switch (epcasInstType)
                    {
                        case EpcasInstrumentType.EPCAS_AUTOSPEC_QUAD_INSTRUMENT:
                            break;
                    }
                    break;

                case tagINSTRUMENT_METHOD_TYPE.INVALID_INSTRUMENT_METHOD_TYPE:
                    // Preload the method with all the known ion modes, just in case...
                    ionModes.AllowedIonModes = ionModes.GetAllIonModes();
                    break;
            }

            // Attached for every type, including types that add no modes. SortAllowedIonModes
            // picks its order from InstrumentType at the time it is called.
            ionModes.AllowedIonModeSorter = this.SortAllowedIonModes;
        }
        /// <summary>
        /// Returns the allowed modes in a fixed per-type order. The preferred list for the type
        /// comes first, then any input modes missing from it, in input order. For the listed types,
        /// every preferred mode has to appear in the input. For example, for QUATTROGC the input
        /// CI+, EI+, EI-, CI- becomes EI+, EI-, CI+, CI-.
        /// </summary>
        List<IonModeData> SortAllowedIonModes(List<IonModeData> ionModeDataItems)
        {
            // Capacity is only a size hint. The list can grow past it when preferred modes are
            // missing from the input, and that case then throws below.
            List<IonModeData> sortedAllowedIonModeDataItems = new List<IonModeData>(ionModeDataItems.Count);

            switch (InstrumentType)
            {
                case tagINSTRUMENT_METHOD_TYPE.QUAD_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.QUATTROELITE_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.PHOENIX_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.SOLO_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.MILLENIUMZQ_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.QUATTRO_T_WAVE_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_SINGLE_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_GC_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.SPITFIRE_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.VULCAN_INSTRUMENT_METHOD_TYPE:
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.ES_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.ES_MODE_NEGATIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.API_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.API_MODE_NEGATIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.APPI_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.APPI_MODE_NEGATIVE);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.AUTOSPEC_INSTRUMENT_METHOD_TYPE:
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.EI_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.EI_MODE_NEGATIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.CI_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.CI_MODE_NEGATIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.FI_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.FI_MODE_NEGATIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.FD_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.FD_MODE_NEGATIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.API_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.API_MODE_NEGATIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.ES_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.ES_MODE_NEGATIVE);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.QUATTROGC_INSTRUMENT_METHOD_TYPE:
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.EI_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.EI_MODE_NEGATIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.CI_MODE_POSITIVE);
                    sortedAllowedIonModeDataItems.Add(MSIonModeMap.CI_MODE_NEGATIVE);
                    break;

                // Do NOT sort the allowed ion modes for non-listed Instruments!
                default:
                    // Returns the same list object, unchanged and not copied. This covers QTOF3,
                    // QTOFX, INVALID and every other unlisted type.
                    return ionModeDataItems;
            }

            // Extra modes keep their input order after the preferred ones, and a repeated item is
            // appended only once, as judged by Contains. For example, a QUATTROGC input of EI+, X,
            // EI-, CI+, CI- gives EI+, EI-, CI+, CI-, X.
            foreach (IonModeData ionMode in ionModeDataItems)
            {
                if (!sortedAllowedIonModeDataItems.Contains(ionMode))
                    sortedAllowedIonModeDataItems.Add(ionMode);
            }

            List<string> missingIonModeDbNames = new List<string>();
            // Every preferred mode has to be present in the input. For example, a QUATTROGC input
            // of CI+, EI+, EI- leaves CI- missing, so its DB name is collected and the method
            // throws.
            foreach (IonModeData ionMode in sortedAllowedIonModeDataItems)
            {
                if (!ionModeDataItems.Contains(ionMode))
                    missingIonModeDbNames.Add(ionMode.IonModeDBName);
            }
            if (missingIonModeDbNames.Count > 0)
            {
                // The message begins with a newline and lists the IonModeDBName of each missing
                // mode, joined by StringUtils.Format with a comma. It is thrown as a plain
                // Exception to whatever map call invoked the sorter.
                throw new Exception(string.Format("\nError: Instrument[{0}] does not support IonModes[{1}].",
                    InstrumentName, StringUtils.Format(missingIonModeDbNames, ",")));
            }

            return sortedAllowedIonModeDataItems;
        }
        /// <summary>
        /// Fills functionTypes for the current InstrumentType. The order of the Add calls is the
        /// order callers see through FunctionTypes.
        /// </summary>
        void LoadInstrumentFunctionTypes()
        {
            // The key is used only by the QTOF3, QTOFX and AUTOSPEC branches, which read
            // "Instrument Config" with a fallback of 0. Any value matching none of the named inner
            // cases takes that branch's inner default.
            RegistryKey regKey = regMgr.GetRegKey(METHODEDITOR_INSTRUMENT);
            switch (InstrumentType)
            {
                // Case order does not affect C# switch matching, so this default still applies
                // only to types with no case. Those types get an empty list, and SupportsMRM then
                // returns false.
                default:
                    break;

                // The same nine functions, in the same order, as the QUAD and SOLO branch.
                case tagINSTRUMENT_METHOD_TYPE.QUATTROELITE_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.QUAD_SIR_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MRM_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS2_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_PARENT_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_DAUGHTER_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_LOSS_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_GAIN_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.QUAD_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.SOLO_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.QUAD_SIR_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MRM_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS2_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_PARENT_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_DAUGHTER_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_LOSS_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_GAIN_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                    break;

                // Same as the QUAD list but without QUAD_SURVEY_FUNCTION, eight entries in all.
                case tagINSTRUMENT_METHOD_TYPE.QUATTROGC_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.QUAD_SIR_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MRM_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS2_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_PARENT_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_DAUGHTER_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_LOSS_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_GAIN_FUNCTION);
                    break;

                // The same nine functions as QUATTROELITE in a different order: scanning functions
                // first, and daughter before parent.
                case tagINSTRUMENT_METHOD_TYPE.QUATTRO_T_WAVE_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.QUAD_MS_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS2_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_SIR_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MRM_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_DAUGHTER_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_PARENT_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_LOSS_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_GAIN_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.LCT_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.TOF_MS_FUNCTION);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.LCT2_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.TOF_MS_FUNCTION);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.CYCLONE_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.TOF_MS_FUNCTION);
                    functionTypes.Add(FunctionType.TOF_MSMS_FUNCTION);
                    functionTypes.Add(FunctionType.TOF_SURVEY_FUNCTION);
                    functionTypes.Add(FunctionType.TOF_PARENT_FUNCTION);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.QTOF3_INSTRUMENT_METHOD_TYPE:
                    // An ESI-plus-MALDI configuration gets the four TOF functions followed by the
                    // three MALDI ones. A MALDI-only configuration gets just the three MALDI
                    // functions. Any other configuration gets just the four TOF functions.
                    EpcasInstrumentType epcasInstType = (EpcasInstrumentType)regMgr.GetInt(regKey, "Instrument Config", 0);
                    switch (epcasInstType)
                    {
                        case EpcasInstrumentType.EPCAS_QTOF3_MALDI_ESI_INSTRUMENT:
                            functionTypes.Add(FunctionType.TOF_MS_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_MSMS_FUNCTION);
                            functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_PARENT_FUNCTION);

                            functionTypes.Add(FunctionType.MALDI_TOF_MS_FUNCTION);
                            functionTypes.Add(FunctionType.MALDI_TOF_MSMS_SWITCHING_FUNCTION);
                            functionTypes.Add(FunctionType.MALDI_SURVEY_FUNCTION);
                            break;

                        case EpcasInstrumentType.EPCAS_QTOF3_MALDI_INSTRUMENT:
                            functionTypes.Add(FunctionType.MALDI_TOF_MS_FUNCTION);
                            functionTypes.Add(FunctionType.MALDI_TOF_MSMS_SWITCHING_FUNCTION);
                            functionTypes.Add(FunctionType.MALDI_SURVEY_FUNCTION);
                            break;

                        default:
                            functionTypes.Add(FunctionType.TOF_MS_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_MSMS_FUNCTION);
                            functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_PARENT_FUNCTION);
                            break;
                    }
                    break;

                case tagINSTRUMENT_METHOD_TYPE.QTOFX_INSTRUMENT_METHOD_TYPE:
                    // The premier branch and the inner default add the same six functions. The
                    // MALDI variant appends three MALDI functions, nine in all.
                    epcasInstType = (EpcasInstrumentType)regMgr.GetInt(regKey, "Instrument Config", 0);
                    switch (epcasInstType)
                    {
                        case EpcasInstrumentType.EPCAS2_QTOF_PREMIER_INSTRUMENT:
                            functionTypes.Add(FunctionType.TOF_MS_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_MSMS_FUNCTION);
                            functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                            functionTypes.Add(FunctionType.PID_PRODUCT_FUNCTION);
                            functionTypes.Add(FunctionType.PID_NEUTRAL_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_EXPRESSION_FUNCTION);
                            break;

                        case EpcasInstrumentType.EPCAS2_QTOF_PREMIER_MALDI_INSTRUMENT:
                            functionTypes.Add(FunctionType.TOF_MS_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_MSMS_FUNCTION);
                            functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                            functionTypes.Add(FunctionType.PID_PRODUCT_FUNCTION);
                            functionTypes.Add(FunctionType.PID_NEUTRAL_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_EXPRESSION_FUNCTION);

                            functionTypes.Add(FunctionType.MALDI_TOF_MS_FUNCTION);
                            functionTypes.Add(FunctionType.MALDI_TOF_MSMS_SWITCHING_FUNCTION);
                            functionTypes.Add(FunctionType.MALDI_SURVEY_FUNCTION);
                            break;

                        default:
                            functionTypes.Add(FunctionType.TOF_MS_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_MSMS_FUNCTION);
                            functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                            functionTypes.Add(FunctionType.PID_PRODUCT_FUNCTION);
                            functionTypes.Add(FunctionType.PID_NEUTRAL_FUNCTION);
                            functionTypes.Add(FunctionType.TOF_EXPRESSION_FUNCTION);
                            break;
                    }
                    break;

                case tagINSTRUMENT_METHOD_TYPE.AUTOSPEC_INSTRUMENT_METHOD_TYPE:
                    // The quad configuration gets ten functions: the default nine with
                    // AUTOSPEC_MRM_QUAD_FUNCTION inserted right after MRM_FUNCTION.
                    epcasInstType = (EpcasInstrumentType)regMgr.GetInt(regKey, "Instrument Config", 0);
                    switch (epcasInstType)
                    {
                        case EpcasInstrumentType.EPCAS_AUTOSPEC_QUAD_INSTRUMENT:
                            functionTypes.Add(FunctionType.MAGNET_SCAN_FUNCTION);
                            functionTypes.Add(FunctionType.VOLTAGE_SCAN_FUNCTION);
                            functionTypes.Add(FunctionType.VOLTAGE_SIR_FUNCTION);
                            functionTypes.Add(FunctionType.MRM_FUNCTION);
                            functionTypes.Add(FunctionType.AUTOSPEC_MRM_QUAD_FUNCTION);
                            functionTypes.Add(FunctionType.B_E_FUNCTION);
                            functionTypes.Add(FunctionType.B2_E_FUNCTION);
                            functionTypes.Add(FunctionType.CONSTANT_NEUTRAL_LOSS_FUNCTION);
                            functionTypes.Add(FunctionType.MIKES_FUNCTION);
                            functionTypes.Add(FunctionType.AUTOSPEC_NRMS_FUNCTION);
                            break;

                        default:
                            functionTypes.Add(FunctionType.MAGNET_SCAN_FUNCTION);
                            functionTypes.Add(FunctionType.VOLTAGE_SCAN_FUNCTION);
                            functionTypes.Add(FunctionType.VOLTAGE_SIR_FUNCTION);
                            functionTypes.Add(FunctionType.MRM_FUNCTION);
                            functionTypes.Add(FunctionType.B_E_FUNCTION);
                            functionTypes.Add(FunctionType.B2_E_FUNCTION);
                            functionTypes.Add(FunctionType.CONSTANT_NEUTRAL_LOSS_FUNCTION);
                            functionTypes.Add(FunctionType.MIKES_FUNCTION);
                            functionTypes.Add(FunctionType.AUTOSPEC_NRMS_FUNCTION);
                            break;
                    }
                    break;

                case tagINSTRUMENT_METHOD_TYPE.GCT_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.TOF_MS_FUNCTION);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.MALDI_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.MALDI_FUNCTION);
                    functionTypes.Add(FunctionType.MALDI_LMC_FUNCTION);
                    break;

                // Five functions, a superset of the two in the MALDI branch.
                case tagINSTRUMENT_METHOD_TYPE.MALDIMICRO_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.MALDI_FUNCTION);
                    functionTypes.Add(FunctionType.MALDI_LMC_FUNCTION);
                    functionTypes.Add(FunctionType.MALDI_PSD_FUNCTION);
                    functionTypes.Add(FunctionType.MALDI_LCMP_FUNCTION);
                    functionTypes.Add(FunctionType.MALDI_LCMP_SPOTTING_FUNCTION);
                    break;

                // Only SIR and MS scanning, so SupportsMRM is false for these three types.
                case tagINSTRUMENT_METHOD_TYPE.PHOENIX_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.MILLENIUMZQ_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_SINGLE_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.QUAD_SIR_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS_SCANNING_FUNCTION);
                    break;

                // The same nine functions, in the same order, as the QUAD branch.
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE:
                case tagINSTRUMENT_METHOD_TYPE.TRINITY_GC_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.QUAD_SIR_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MRM_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS2_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_PARENT_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_DAUGHTER_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_LOSS_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_GAIN_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                    break;

                // SPITFIRE and VULCAN add the same nine functions, with QUAD_MS1_SCANNING_FUNCTION
                // where the QUAD list has QUAD_MS2_SCANNING_FUNCTION.
                case tagINSTRUMENT_METHOD_TYPE.SPITFIRE_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.QUAD_SIR_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MRM_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS1_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_PARENT_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_DAUGHTER_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_LOSS_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_GAIN_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.VULCAN_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.QUAD_SIR_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MRM_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_MS1_SCANNING_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_PARENT_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_DAUGHTER_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_LOSS_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_NEUTRAL_GAIN_FUNCTION);
                    functionTypes.Add(FunctionType.QUAD_SURVEY_FUNCTION);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.MALDITOF_INSTRUMENT_METHOD_TYPE:
                    functionTypes.Add(FunctionType.MALDI_FUNCTION);
                    break;

                case tagINSTRUMENT_METHOD_TYPE.INVALID_INSTRUMENT_METHOD_TYPE:
                    // Every function type below NUMBER_FUNCTION_TYPES, 0 to 64, is added.
                    for (int i = 0; i < (int)FunctionType.NUMBER_FUNCTION_TYPES; ++i)
                    {
                        // Each value's position in the list equals its integer value.
                        functionTypes.Add((FunctionType)i);
                    }
                    break;
            }
        }
        #endregion
        #region MRM Support
        /// <summary>
        /// True when the function-type list holds either MRM value. For example, AUTOSPEC matches
        /// through MRM_FUNCTION and TRINITY_TANDEM through QUAD_MRM_FUNCTION, while PHOENIX and
        /// types with an empty list return false. The result follows later changes to the public
        /// list.
        /// </summary>
        public bool SupportsMRM()
        {
            return (FunctionTypes.Contains(MSDefinitions.FunctionType.QUAD_MRM_FUNCTION) ||
                FunctionTypes.Contains(MSDefinitions.FunctionType.MRM_FUNCTION));
        }
        #endregion
    }
}
