/*
 * Holds the limit ranges and the function count that callers read for the connected instrument;
 * the class does no work of its own. Each range property wraps a backing field that starts as a
 * new Limits instance, so a fresh config returns a Limits object and never null until a caller
 * assigns null. Setters replace the whole object and check nothing, and only
 * MaximumAllowedFunctions has a preset value.
 */
namespace MassSpectrometerClassLibrary
{
    /// <summary>
    /// MSInstrumentConfig: Supplies the API caller with info about the config of the currently logged in instrument.
    /// These values depend on which instrument is connected.
    /// </summary>
    public class MSInstrumentConfig
    {
        UtilityClassLibrary.Limits<float> dwellTime = new UtilityClassLibrary.Limits<float>();
        public UtilityClassLibrary.Limits<float> DwellTime
        {
            set { dwellTime = value; }
            get { return dwellTime; }
        }

        UtilityClassLibrary.Limits<double> massValue = new UtilityClassLibrary.Limits<double>();
        public UtilityClassLibrary.Limits<double> MassValue
        {
            set { massValue = value; }
            get { return massValue; }
        }

        /// <summary>
        /// The backing field's spelling differs from its property's; FunctionScanTime is the only
        /// way to reach it.
        /// </summary>
        UtilityClassLibrary.Limits<float> functionscanTime = new UtilityClassLibrary.Limits<float>();
        public UtilityClassLibrary.Limits<float> FunctionScanTime
        {
            set { functionscanTime = value; }
            get { return functionscanTime; }
        }

        UtilityClassLibrary.Limits<float> functionInterScanTime = new UtilityClassLibrary.Limits<float>();
        public UtilityClassLibrary.Limits<float> FunctionInterScanTime
        {
            set { functionInterScanTime = value; }
            get { return functionInterScanTime; }
        }

        UtilityClassLibrary.Limits<int> coneVoltage = new UtilityClassLibrary.Limits<int>();
        public UtilityClassLibrary.Limits<int> ConeVoltage
        {
            set { coneVoltage = value; }
            get { return coneVoltage; }
        }

        UtilityClassLibrary.Limits<int> collisionEnergy = new UtilityClassLibrary.Limits<int>();
        public UtilityClassLibrary.Limits<int> CollisionEnergy
        {
            set { collisionEnergy = value; }
            get { return collisionEnergy; }
        }

        UtilityClassLibrary.Limits<double> interChannelDelay = new UtilityClassLibrary.Limits<double>();
        public UtilityClassLibrary.Limits<double> InterChannelDelay
        {
            set { interChannelDelay = value; }
            get { return interChannelDelay; }
        }

        /// <summary>
        /// Starts at 32 until a caller overwrites it, and the setter accepts any int, including
        /// zero or negative values.
        /// </summary>
        int maximumAllowedFunctions = 32;
        public int MaximumAllowedFunctions
        {
            set { maximumAllowedFunctions = value; }
            get { return maximumAllowedFunctions; }
        }

        /// <summary>
        /// Does nothing itself; every default comes from the field initialisers above.
        /// </summary>
        public MSInstrumentConfig()
        {
        }
    }
}
