/*
 * Keeps a list of permitted ion-mode ids with a membership test, and builds, for one export mode,
 * a fixed array of per-entry export rules indexed by the ACQUISITIONDETAILS constants. The
 * constructor first fills every slot with a default rule (not exportable, no ratio) and only then
 * switches on the export mode to turn flags on, so no slot below the array length is null. Callers
 * read rules through the indexer and call IsRuleValid on each.
 */
namespace MassSpectrometerClassLibrary
{
    public static class InstrumentClass
    {
        /// <summary>
        /// Kept in ascending order (enum values 1, 2, 3, 4), because AllowedIonModeID depends on
        /// that order.
        /// </summary>
        private static int[] allowedIonModes = new int[] { 
            (int)MSDefinitions.InstrumentIonMode.API_MODE,
            (int)MSDefinitions.InstrumentIonMode.LDI_MODE,
            (int)MSDefinitions.InstrumentIonMode.EI_MODE,
            (int)MSDefinitions.InstrumentIonMode.FI_MODE
        };

        public static int[] AllowedIonModes
        {
            get { return allowedIonModes; }
            set { allowedIonModes = value; }
        }

        /// <summary>
        /// Scans linearly and stops early once an entry exceeds the id, since an ascending list
        /// cannot hold it further on. With the default list, 0 (ES) fails at the first entry and 5
        /// (CI) runs off the end. A replacement array set through AllowedIonModes must also be
        /// ascending, or matches can be missed.
        /// </summary>
        public static bool AllowedIonModeID(int ionModeID)
        {
            for (int i = 0; i < AllowedIonModes.Length; i++)
            {
                if(ionModeID==AllowedIonModes[i])
                {
                    return true;
                }
                else if(ionModeID<AllowedIonModes[i])
                {
                    return false;
                }
            }

            return false;
        }
    }

    public class IonExportModeConfiguration
    {
        #region Ion Export Mode Variables

        public const int ACQUISITIONDETAILS1 = 0;
        public const int ACQUISITIONDETAILS2 = 1;
        public const int ACQUISITIONDETAILS3 = 2;
        public const int ACQUISITIONDETAILS4 = 3;
        public const int ACQUISITIONDETAILS5 = 4;

        private readonly MSDefinitions.IonExportMode ionExportMode;
        private readonly AcquisitionDetailsExportModeRule[] acqDetExportModeRules = new AcquisitionDetailsExportModeRule[MSDefinitions.MAX_COLLISION_ENERGY_ENTRIES];
        #endregion

        #region Ion Export Mode Properties
        public MSDefinitions.IonExportMode IonExportMode
        {
            get { return ionExportMode; }
        }

        /// <summary>
        /// An index of MAX_COLLISION_ENERGY_ENTRIES (5) or more returns null instead of throwing,
        /// while a negative index passes the check and reaches the array.
        /// </summary>
        public AcquisitionDetailsExportModeRule this[int index]
        {
            get
            {
                if (index < MSDefinitions.MAX_COLLISION_ENERGY_ENTRIES)
                {
                    return acqDetExportModeRules[index];
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

		#region Public Methods
		public IonExportModeConfiguration(MSDefinitions.IonExportMode ionExportMode)
		{
			this.ionExportMode = ionExportMode;
            CreateAquisitionDetailsExportModeDefs();
            ConfigureAquisitionDetailsExportModeDef();
        }
        #endregion

        #region Private Methods
        private void CreateAquisitionDetailsExportModeDefs()
        {
            for (int i = 0; i < acqDetExportModeRules.Length; i++)
            {
                acqDetExportModeRules[i] = new AcquisitionDetailsExportModeRule();
            }
        }

        /// <summary>
        /// ALL_IONS_MODE and MAIN_ION_AND_RATIO_IONS_MODE set every slot. The two main-ion modes
        /// enable slot 0, or slots 0 and 1, and leave the rest not exportable. Any other value
        /// leaves every rule off.
        /// </summary>
        private void ConfigureAquisitionDetailsExportModeDef()
        {
            switch (ionExportMode)
            {
                case MSDefinitions.IonExportMode.ALL_IONS_MODE:
                    foreach (AcquisitionDetailsExportModeRule acqDetExportModeRule in acqDetExportModeRules)
                    {
                        acqDetExportModeRule.IsExportable = true;
                    }
                    break;
                case MSDefinitions.IonExportMode.MAIN_ION_ONLY_MODE:
                    acqDetExportModeRules[ACQUISITIONDETAILS1].IsExportable = true;
                    break;
                case MSDefinitions.IonExportMode.MAIN_ION_AND_FIRST_TARGET_ION_MODE:
                    acqDetExportModeRules[ACQUISITIONDETAILS1].IsExportable = true;
                    acqDetExportModeRules[ACQUISITIONDETAILS2].IsExportable = true;
                    break;
                case MSDefinitions.IonExportMode.MAIN_ION_AND_RATIO_IONS_MODE:
                    foreach (AcquisitionDetailsExportModeRule acqDetExportModeRule in acqDetExportModeRules)
                    {
                        acqDetExportModeRule.IsExportable = true;
                        acqDetExportModeRule.NeedsARatio = true;
                    }
                    break;
            }
        }
        #endregion
    }
}
