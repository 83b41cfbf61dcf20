/*
 * Tracks which ion mode and polarity pairs an instrument allows, which one is current, and which
 * sets of ion modes must not be used together. The static fields give one shared IonModeData
 * object per pair. GetAllIonModes gathers all 22 of them (11 modes, each positive and negative)
 * for the searches that take useALL. Callers fill the allowed list with AddAllowedIonMode before
 * calling AddInvalidIonModeCombination, which throws for any mode not already allowed, and then
 * query with the Find and IsValid methods. Clean, which Dispose also calls, empties this state so
 * the map can be filled again.
 */
using System;
using System.Collections.Generic;

namespace MassSpectrometerClassLibrary
{
    public class MSIonModeMap :IDisposable
    {
        /// <summary>
        /// Each inner list is one rule: of the modes it names, at most one may appear in a tested
        /// combination. Polarity plays no part in these rules.
        /// </summary>
        List<List<MSDefinitions.InstrumentIonMode>> invalidIonModeCombinations = new List<List<MSDefinitions.InstrumentIonMode>>();
        List<IonModeData> allowedIonModes = new List<IonModeData>();
        /// <summary>
        /// Null after construction until the first AddAllowedIonMode, and null again after Clean.
        /// </summary>
        IonModeData currentIonMode;
        public IonModeData CurrentIonMode
        {
            get 
            { 
                return currentIonMode;
            }
            set
            {
                // Checks by mode and polarity rather than by reference, then stores value itself,
                // not the matching list entry. A null value throws a NullReferenceException when
                // value.IonMode is read, before the check runs.
                if (Contains(value.IonMode,value.Polarity))
                {
                    currentIonMode = value;
                }
                else
                {
                    throw new Exception("Unable to set Current Ion Mode to " + value.IonMode.ToString() + " Invalid for this Instrument");
                }
            }
        }

        /// <summary>
        /// Returns the first allowed entry that matches both the mode and the polarity, or null if
        /// none does.
        /// </summary>
        public IonModeData FindIonModeData(MSDefinitions.InstrumentIonMode testIonMode, MSDefinitions.Polarity polarity)
        {
            foreach (IonModeData item in allowedIonModes)
            {
                if (item.IonMode == testIonMode && item.Polarity == polarity)
                {
                    return item;
                }
            }
            return null;
        }
    
        /// <summary>
        /// useALL searches the full 22-pair set whatever the instrument allows; otherwise only the
        /// allowed list is searched. Returns the first name match or null.
        /// </summary>
        public IonModeData FindIonModeData(string sIonModeDBName,bool useALL)
        {
            List<IonModeData> items = useALL ? GetAllIonModes() : allowedIonModes;
            foreach (IonModeData item in items)
            {
                if (item.IonModeDBName.Equals(sIonModeDBName))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the allowed list. It returns the NULL_MODE sentinel rather than null when
        /// no allowed entry has that name.
        /// </summary>
        public MSDefinitions.InstrumentIonMode FindIonMode(string sIonModeDBName)
        {
            IonModeData item = FindIonModeData(sIonModeDBName, false);
            if (item != null)
            {
                return item.IonMode;
            }
            else
            {
                return MSDefinitions.InstrumentIonMode.NULL_MODE;
            }
        }

        /// <summary>
        /// Matches on mode alone, so it returns whichever polarity of that mode was added first. If
        /// ES negative was added before ES positive, FindIonMode(ES_MODE) returns the negative
        /// entry. AddInvalidIonModeCombination relies on this lookup.
        /// </summary>
        public IonModeData FindIonMode(MSDefinitions.InstrumentIonMode matchIonMode)
        {
            foreach (IonModeData item in allowedIonModes)
            {
                if (item.IonMode == matchIonMode)
                {
                    return item;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Works like FindIonModeData(mode, polarity), with the option to search every pair instead
        /// of only the allowed ones.
        /// </summary>
        public IonModeData FindIonMode(MSDefinitions.InstrumentIonMode matchIonMode,MSDefinitions.Polarity matchPolarity,bool useALL)
        {
            List<IonModeData> items = useALL ? GetAllIonModes() : allowedIonModes;
            foreach (IonModeData item in items)
            {
                if (item.IonMode == matchIonMode && item.Polarity == matchPolarity)
                {
                    return item;
                }
            }
            return null;
        }
        
        #region IonMode States
        /// <summary>
        /// Shared instances, so instruments that add the same static object all hold the same
        /// reference. AddAllowedIonMode's Contains check then drops a second add of the same
        /// object.
        /// </summary>
        public static IonModeData ES_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.ES_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.ES_POS);
        public static IonModeData ES_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.ES_MODE, MSDefinitions.Polarity.NEGATIVE, IonModeData.ES_NEG);

        public static IonModeData API_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.API_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.API_POS);
        public static IonModeData API_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.API_MODE, MSDefinitions.Polarity.NEGATIVE,IonModeData.API_NEG);

        public static IonModeData LDI_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.LDI_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.LDI_POS);
        public static IonModeData LDI_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.LDI_MODE, MSDefinitions.Polarity.NEGATIVE, IonModeData.LDI_NEG);

        public static IonModeData EI_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.EI_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.EI_POS);
        public static IonModeData EI_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.EI_MODE, MSDefinitions.Polarity.NEGATIVE, IonModeData.EI_NEG);

        public static IonModeData FI_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.FI_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.FI_POS);
        public static IonModeData FI_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.FI_MODE, MSDefinitions.Polarity.NEGATIVE, IonModeData.FI_NEG);

        public static IonModeData CI_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.CI_MODE, MSDefinitions.Polarity.POSITIVE,IonModeData.CI_POS);
        public static IonModeData CI_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.CI_MODE, MSDefinitions.Polarity.NEGATIVE,IonModeData.CI_NEG);

        public static IonModeData FAB_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.FAB_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.FAB_POS);
        public static IonModeData FAB_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.FAB_MODE, MSDefinitions.Polarity.NEGATIVE, IonModeData.FAB_NEG);
        
        public static IonModeData TSP_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.TSP_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.TSP_POS);
        public static IonModeData TSP_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.TSP_MODE, MSDefinitions.Polarity.NEGATIVE, IonModeData.TSP_NEG);

        public static IonModeData ICP_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.ICP_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.ICP_POS);
        public static IonModeData ICP_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.ICP_MODE, MSDefinitions.Polarity.NEGATIVE, IonModeData.ICP_NEG);
        
        public static IonModeData FD_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.FD_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.FD_POS);
        public static IonModeData FD_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.FD_MODE, MSDefinitions.Polarity.NEGATIVE, IonModeData.FD_NEG);

        public static IonModeData APPI_MODE_POSITIVE = new IonModeData(MSDefinitions.InstrumentIonMode.APPI_MODE, MSDefinitions.Polarity.POSITIVE, IonModeData.APPI_POS);
        public static IonModeData APPI_MODE_NEGATIVE = new IonModeData(MSDefinitions.InstrumentIonMode.APPI_MODE, MSDefinitions.Polarity.NEGATIVE, IonModeData.APPI_NEG);

        #endregion

        /// <summary>
        /// The setter swaps in the caller's list as it stands. It leaves CurrentIonMode unchanged
        /// and does not check it against the new list.
        /// </summary>
        public List<IonModeData> AllowedIonModes
        {
            get { return allowedIonModes; }
            set { allowedIonModes = value; }
        }

        /// <summary>
        /// Builds a new list on every call, so changing the result does not affect later calls.
        /// Order runs from ES to APPI, with positive before negative for each mode.
        /// </summary>
        public List<IonModeData> GetAllIonModes()
        {
            List<IonModeData> items = new List<IonModeData>();
            items.Add(MSIonModeMap.ES_MODE_POSITIVE);
            items.Add(MSIonModeMap.ES_MODE_NEGATIVE);

            items.Add(MSIonModeMap.API_MODE_POSITIVE);
            items.Add(MSIonModeMap.API_MODE_NEGATIVE);

            items.Add(MSIonModeMap.LDI_MODE_POSITIVE);
            items.Add(MSIonModeMap.LDI_MODE_NEGATIVE);

            items.Add(MSIonModeMap.EI_MODE_POSITIVE);
            items.Add(MSIonModeMap.EI_MODE_NEGATIVE);

            items.Add(MSIonModeMap.FI_MODE_POSITIVE);
            items.Add(MSIonModeMap.FI_MODE_NEGATIVE);

            items.Add(MSIonModeMap.CI_MODE_POSITIVE);
            items.Add(MSIonModeMap.CI_MODE_NEGATIVE);

            items.Add(MSIonModeMap.FAB_MODE_POSITIVE);
            items.Add(MSIonModeMap.FAB_MODE_NEGATIVE);

            items.Add(MSIonModeMap.TSP_MODE_POSITIVE);
            items.Add(MSIonModeMap.TSP_MODE_NEGATIVE);

            items.Add(MSIonModeMap.ICP_MODE_POSITIVE);
            items.Add(MSIonModeMap.ICP_MODE_NEGATIVE);

            items.Add(MSIonModeMap.FD_MODE_POSITIVE);
            items.Add(MSIonModeMap.FD_MODE_NEGATIVE);

            items.Add(MSIonModeMap.APPI_MODE_POSITIVE);
            items.Add(MSIonModeMap.APPI_MODE_NEGATIVE);

            return items;
        }
      
        /// <summary>
        /// Returns the live outer list, including any inner lists that Clean has emptied.
        /// </summary>
        public List<List<MSDefinitions.InstrumentIonMode>> InvalidIonModeCombinations
        {
            get { return invalidIonModeCombinations; }
        }

        /// <summary>
        /// After construction the current mode stays null; the first AddAllowedIonMode sets it.
        /// </summary>
        public MSIonModeMap()
        {
            if (allowedIonModes.Count > 0)
            {
                currentIonMode = allowedIonModes[0];
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Clean();
        }
        #endregion

        /// <summary>
        /// The inner rule lists are emptied but stay in the outer list. An empty rule gives zero
        /// matches and so never fails a test. The stored lists are the callers' own objects, so
        /// clearing them also empties the lists those callers passed in.
        /// </summary>
        public void Clean()
        {
            allowedIonModes.Clear();
            currentIonMode = null;
            foreach (List<MSDefinitions.InstrumentIonMode> invalidIonMode in invalidIonModeCombinations)
            {
                invalidIonMode.Clear();
            }
        }

        /// <summary>
        /// Skips a mode already in the list, then makes the first allowed entry current if none is
        /// set yet. So the first mode ever added becomes the default.
        /// </summary>
        public void AddAllowedIonMode(IonModeData ionModeData)
        {
            if (!allowedIonModes.Contains(ionModeData))
            {
                allowedIonModes.Add(ionModeData);
            }

            if (currentIonMode == null && allowedIonModes.Count > 0)
            {
                currentIonMode = allowedIonModes[0];
            }
        }

        /// <summary>
        /// Every mode in the rule must already be allowed under some polarity; the first missing
        /// one throws and nothing is stored. An empty list passes the check, and the caller's list
        /// is stored by reference.
        /// </summary>
        public void AddInvalidIonModeCombination(List<MSDefinitions.InstrumentIonMode> invalidIonModeCombination)
        {
            foreach (MSDefinitions.InstrumentIonMode testIonMode in invalidIonModeCombination)
            {
                if (FindIonMode(testIonMode) == null)
                {
                    throw new Exception("Unable to add Invalid Ion Mode " + testIonMode + " it does not exist in the list of allowed ion modes");
                }
            }
            invalidIonModeCombinations.Add(invalidIonModeCombination);
        }

        /// <summary>
        /// True only if the test list passes every stored rule, so with no rules any combination is
        /// valid.
        /// </summary>
        public bool IsValidIonModeCombination(List<MSDefinitions.InstrumentIonMode> testIonModeCombination)
        {
            foreach (List<MSDefinitions.InstrumentIonMode> invalidIonModeCombination in invalidIonModeCombinations)
            {
                if (!IsValidIonModeCombination(testIonModeCombination, invalidIonModeCombination))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the rule's entries that appear in the test list; more than one match makes the
        /// test list invalid. For example, with the rule {ES, APPI}, the test {ES, CI} gives 1
        /// match and is valid, while {ES, APPI} gives 2 and is invalid. A mode listed twice in the
        /// rule counts twice.
        /// </summary>
        public bool IsValidIonModeCombination(List<MSDefinitions.InstrumentIonMode> testIonModeCombination, List<MSDefinitions.InstrumentIonMode> invalidIonModeCombination)
        {
            int matches = 0;
            foreach (MSDefinitions.InstrumentIonMode invalidIonMode in invalidIonModeCombination)
            {
               if (testIonModeCombination.Contains(invalidIonMode))
               {
                    matches++;
               } 
            }
            return (matches <= 1);
        }

        /// <summary>
        /// Both mode and polarity must match an allowed entry.
        /// </summary>
        public bool Contains(MSDefinitions.InstrumentIonMode testIonMode, MSDefinitions.Polarity polarity)
        {
                return (FindIonModeData(testIonMode, polarity) != null);
        }

        /// <summary>
        /// Takes the allowed list and returns the display order. The property below is write-only,
        /// and assigning null turns sorting off.
        /// </summary>
        public delegate List<IonModeData> IonModeSorterDelegate(List<IonModeData> ionModeDataItems);
        IonModeSorterDelegate allowedIonModeSorter;
        public IonModeSorterDelegate AllowedIonModeSorter 
        { 
            set {allowedIonModeSorter = value;}
        }

        /// <summary>
        /// Returns the live allowed list unless a sorter is set and sorting is asked for. In that
        /// case the sorter receives the live list, so whether the stored order changes depends on
        /// the sorter.
        /// </summary>
        public List<IonModeData> GetAllowedIonModes(bool sortItemsForDisplay)
        {
            if (allowedIonModeSorter != null)
            {
                if (sortItemsForDisplay)
                {                   
                    return allowedIonModeSorter(allowedIonModes); 
                }
            }
            return allowedIonModes;
        }
   }

}
