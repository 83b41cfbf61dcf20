/*
 * Builds a lookup list of instruments that callers search by name, title, description or method
 * type. Construction runs LoadInstruments, which clears the list, puts MSGlobals.CurrentInstrument
 * first and then adds a fixed set of instrument entries in a set order. Every entry in that path
 * goes through Add, which drops nulls and any entry whose description is already present, ignoring
 * case. The four Find methods scan the list in order and return the first match or null, so the
 * list order decides which entry wins. A registry-based loader is also present; it adds entries
 * directly and skips Add's checks.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

using UtilityClassLibrary;

namespace MassSpectrometerClassLibrary
{
    /// <summary>
    /// Instruments: Loads the list of instruments that can be connected to.
    /// The list starts with the current instrument, followed by the known instrument types.
    /// </summary>
    public class MSInstruments
    {
        /// <summary>
        /// Instruments returns this live list, so any change a caller makes is seen by later Find
        /// calls.
        /// </summary>
        List<MSInstrument> instrumentList = new List<MSInstrument>();
        public List<MSInstrument> Instruments
        {
            get { return instrumentList; }
        }

        public MSInstruments()
        {
           LoadInstruments();
        }

        private void LoadInstruments()
        {
            instrumentList.Clear();
            // Goes first so it wins over duplicates: a fixed entry whose description equals the
            // current instrument's, ignoring case, is skipped by Add. If the current instrument is
            // null, Add ignores it and the list starts with the fixed entries.
            Add(MSGlobals.CurrentInstrument);
            CreateInstruments();
        }

        // Create explicit instruments until we can sync to available drivers / instruments.
        private void CreateInstruments()
        {
            // The order of these calls is the list order. The SQ and 3100 Trinity entries share a
            // method type, so FindInstrumentByType for that type returns the SQ entry unless the
            // current instrument, which sits earlier in the list, has the same type.
            Add(new MSInstrument("QUATTROMICRO", 
                                 "QuattroMicro", 
                                 "Quattro Micro API", 
                                 MSDefinitions.tagINSTRUMENT_METHOD_TYPE.SOLO_INSTRUMENT_METHOD_TYPE));

            Add(new MSInstrument("QUATTROPREMIER",
                                 "Quattro Premier",
                                 "Quattro Premier",
                                 MSDefinitions.tagINSTRUMENT_METHOD_TYPE.QUATTRO_T_WAVE_INSTRUMENT_METHOD_TYPE));

            Add(new MSInstrument("QUATTROPREMIER",
                                 "Quattro Premier",
                                 "Quattro Premier XE",
                                 MSDefinitions.tagINSTRUMENT_METHOD_TYPE.QUATTRO_T_WAVE_INSTRUMENT_METHOD_TYPE));

            Add(new MSInstrument("TRINITYSQ",
                                 "Trinity",
                                 "SQ Detector",
                                 MSDefinitions.tagINSTRUMENT_METHOD_TYPE.TRINITY_SINGLE_INSTRUMENT_METHOD_TYPE));

            Add(new MSInstrument("TRINITY3100",
                                 "Trinity",
                                 "3100 Mass Detector",
                                 MSDefinitions.tagINSTRUMENT_METHOD_TYPE.TRINITY_SINGLE_INSTRUMENT_METHOD_TYPE));

            Add(new MSInstrument("TRINITYTQ",
                                 "Trinity TQD",
                                 "TQ Detector",
                                 MSDefinitions.tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE));

            Add(new MSInstrument("SPITFIRE",
                                 "Spitfire",
                                 "Xevo TQ MS Detector",
                                 MSDefinitions.tagINSTRUMENT_METHOD_TYPE.SPITFIRE_INSTRUMENT_METHOD_TYPE));

            Add(new MSInstrument("VULCAN",
                                 "Vulcan",
                                 "Xevo TQ-S Detector",
                                 MSDefinitions.tagINSTRUMENT_METHOD_TYPE.VULCAN_INSTRUMENT_METHOD_TYPE));
        }

        /// <summary>
        /// Ignores null. Also drops any instrument whose description matches one already listed,
        /// because FindInstrumentByDescription lowercases both sides. For example, "quattro
        /// premier" and "Quattro Premier" count as the same description.
        /// </summary>
        private void Add(MSInstrument instrument)
        {
            if (instrument != null)
            {
                if (FindInstrumentByDescription(instrument.InstrumentDescription)==null)
                {
                    instrumentList.Add(instrument);
                }
            }
        }

        /// <summary>
        /// Probes five fixed subkey names in order and adds an entry for each one found.
        /// </summary>
        private void LoadInstrumentsFromRegistry()
        {
            LoadInstrumentFromPathAndAdd("QuattroPremier");
            LoadInstrumentFromPathAndAdd("QuattroMicro");
            LoadInstrumentFromPathAndAdd("Solo");
            LoadInstrumentFromPathAndAdd("TrinityTQ");
            LoadInstrumentFromPathAndAdd("SQ");                   
        }

        /// <summary>
        /// Creates a RegistryMgr on the base key for each call and checks for the subkey there. The
        /// new entry gets the base key string with the subkey name and a trailing backslash
        /// appended. The entry goes straight into the list and skips Add's null and duplicate
        /// checks.
        /// </summary>
        private void LoadInstrumentFromPathAndAdd(string sPath)
        {
            RegistryMgr reg = new RegistryMgr(@"Software\Micromass.");

            if (reg.RegKeyExists(sPath))
            {
                instrumentList.Add(new MSInstrument(@"Software\Micromass." + sPath + @"\"));
            }
        }

        /// <summary>
        /// Case-insensitive linear search that returns the first match or null. A null argument
        /// throws a NullReferenceException at ToLower on the first comparison.
        /// </summary>
        public MSInstrument FindInstrumentByName(string instrumentName)
        {
            foreach (MSInstrument instrument in instrumentList)
            {
                if (instrument.InstrumentName.ToLower() == instrumentName.ToLower())
                {
                    return instrument;
                }
            }
            return null;
        }

        /// <summary>
        /// Works like FindInstrumentByName but compares InstrumentTitle. Several fixed entries
        /// share a title, so the first one in list order is returned.
        /// </summary>
        public MSInstrument FindInstrumentByTitle(string instrumentTitle)
        {
            foreach (MSInstrument instrument in instrumentList)
            {
                if (instrument.InstrumentTitle.ToLower() == instrumentTitle.ToLower())
                {
                    return instrument;
                }
            }
            return null;
        }

        public MSInstrument FindInstrumentByDescription (string instrumentDescription)
        {
            foreach (MSInstrument instrument in instrumentList)
            {
                if (instrument.InstrumentDescription.ToLower() == instrumentDescription.ToLower())
                {
                    return instrument;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the enum exactly. When several entries share a type, the earliest one wins.
        /// </summary>
        public MSInstrument FindInstrumentByType(MSDefinitions.tagINSTRUMENT_METHOD_TYPE instrumentType)
        {
            foreach (MSInstrument instrument in instrumentList)
            {
                if (instrument.InstrumentType == instrumentType)
                {
                    return instrument;
                }
            }
            return null;
        }
    }
}
