/*
 * Describes one ion source mode paired with a polarity and a database name, and asks the native
 * library for display text for the mode and the polarity at construction. Both text fields start
 * empty and stay empty if the native lookup fails.
 */
using System;

namespace MassSpectrometerClassLibrary
{
    public class IonModeData
    {
        public static String ES_POS = "ES+";
        public static String ES_NEG = "ES-";
        public static String API_POS = "API+";
        public static String API_NEG = "API-";
        public static String LDI_POS = "LDI+";
        public static String LDI_NEG = "LDI-";
        public static String EI_POS = "EI+";
        public static String EI_NEG = "EI-";
        public static String FI_POS = "FI+";
        public static String FI_NEG = "FI-";
        public static String CI_POS = "CI+";
        public static String CI_NEG = "CI-";
        public static String FAB_POS = "FAB+";
        public static String FAB_NEG = "FAB-";
        public static String TSP_POS = "TSP+";
        public static String TSP_NEG = "TSP-";
        public static String ICP_POS = "ICP+";
        public static String ICP_NEG = "ICP-";
        public static String FD_POS = "FD+";
        public static String FD_NEG = "FD-";
        public static String APPI_POS = "APPI+";
        public static String APPI_NEG = "APPI-";

        private readonly MSDefinitions.InstrumentIonMode ionMode;
        private readonly MSDefinitions.Polarity polarity;
        private String sPolarityModeDescription = "";
        private String sIonModeDescription = "";
        private String sIonModeDBName = "";
        
        public MSDefinitions.InstrumentIonMode IonMode
        {
            get { return ionMode; }
        }
        public MSDefinitions.Polarity Polarity
        {
            get { return polarity; }
        }
        public String PolarityModeDescription
        {
            get { return sPolarityModeDescription; }
        }
        public String IonModeDescription
        {
            get { return sIonModeDescription; }
        }
        public String IonModeDBName
        {
            get { return sIonModeDBName; }
        }

        public IonModeData(MSDefinitions.InstrumentIonMode ionMode, MSDefinitions.Polarity polarity, String sIonModeDBName)
        {
            this.ionMode = ionMode;
            this.polarity = polarity;
            this.sIonModeDBName = sIonModeDBName;

            // Any exception from the native calls, such as the DLL or an entry point not being
            // found, is swallowed. If the mode lookup throws, the polarity lookup is skipped too,
            // so both descriptions stay empty.
            try
            {
                this.sIonModeDescription = MSDefinitions.ConvertTypeToString(ionMode);
                this.sPolarityModeDescription = MSDefinitions.ConvertTypeToString(polarity);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Combines mode and polarity by XOR of their integer values, ignoring the database name
        /// and the descriptions. Different pairs can collide: API_MODE (1) with POSITIVE (1) and
        /// ES_MODE (0) with NEGATIVE (0) both give 0.
        /// </summary>
        public override int GetHashCode()
        {
            return IonMode.GetHashCode() ^ Polarity.GetHashCode();
        }
    }
}
