/*
 * Prints the shared current instrument, then every instrument in the catalogue, through MSGlobals.
 * For each one it shows the names, the type, the count of function types and MRM support, then the
 * allowed ion modes and the numeric limits of its configuration. The tests set both globals to
 * null to force a fresh read.
 */
using System;
using MassSpectrometerClassLibrary;

namespace Example
{
    /// <summary>
    /// Prints the current instrument and the catalogue, as a method editor would read them.
    /// </summary>
    class Program
    {
        static void Main()
        {
            Console.WriteLine("Current instrument:");
            Print(MSGlobals.CurrentInstrument);
            Console.WriteLine("Available instruments:");
            // The catalogue tests expect the current instrument as the first entry, so it is
            // printed twice.
            foreach (MSInstrument instrument in MSGlobals.AvailableInstruments.Instruments)
            {
                Print(instrument);
            }
        }

        static void Print(MSInstrument instrument)
        {
            Console.WriteLine("  {0} ({1}, {2}): {3} function types, MRM {4}",
                instrument.InstrumentDescription, instrument.InstrumentName, instrument.InstrumentType,
                instrument.FunctionTypes.Count, instrument.SupportsMRM());
            // Passing true returns the allowed modes in the instrument's order. The ion mode tests
            // show this throws when one of the instrument's own modes is missing.
            foreach (IonModeData ionMode in instrument.IonModes.GetAllowedIonModes(true))
            {
                Console.WriteLine("    {0}: {1} {2}", ionMode.IonModeDBName, ionMode.IonModeDescription, ionMode.PolarityModeDescription);
            }
            MSInstrumentConfig config = instrument.Config;
            // The arguments come in minimum and maximum pairs, followed by the function cap.
            Console.WriteLine("    mass {0} to {1}, dwell {2} to {3}, scan {4} to {5}, cone {6} to {7}, collision {8} to {9}, functions {10}",
                config.MassValue.Min, config.MassValue.Max, config.DwellTime.Min, config.DwellTime.Max,
                config.FunctionScanTime.Min, config.FunctionScanTime.Max, config.ConeVoltage.Min, config.ConeVoltage.Max,
                config.CollisionEnergy.Min, config.CollisionEnergy.Max, config.MaximumAllowedFunctions);
        }
    }
}
