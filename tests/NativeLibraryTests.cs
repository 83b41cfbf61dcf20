/*
 * Checks the MSDefinitions text conversions in both directions. Ion modes and polarities become
 * short display text such as APPI and Negative, joined as APPI-. Data formats, SIR modes and
 * function types become their enum names. It also checks how an INI-style profile named by the
 * METHOD_EDITOR_PROFILE environment variable overrides the current instrument's limits.
 */
using System;
using System.IO;
using Xunit;
using static MassSpectrometerClassLibrary.MSDefinitions;

namespace MassSpectrometerClassLibrary.Tests
{
    public class NativeLibraryTests
    {
        [Fact]
        public void TypesConvertToText()
        {
            Assert.Equal("ES", MSIonModeMap.ES_MODE_POSITIVE.IonModeDescription);
            Assert.Equal("Positive", MSIonModeMap.ES_MODE_POSITIVE.PolarityModeDescription);
            Assert.Equal("APPI", ConvertTypeToString(InstrumentIonMode.APPI_MODE));
            Assert.Equal("Negative", ConvertTypeToString(Polarity.NEGATIVE));
            Assert.Equal("APPI-", ConvertTypeToString(InstrumentIonMode.APPI_MODE, Polarity.NEGATIVE));
            Assert.Equal("LONG_CONTINUUM", ConvertTypeToString(DataFormat.LONG_CONTINUUM));
            Assert.Equal("PEAK_PROFILE", ConvertTypeToString(SIRModeType.PEAK_PROFILE));
            Assert.Equal("QUAD_MS1_SCANNING_FUNCTION", ConvertTypeToString(FunctionType.QUAD_MS1_SCANNING_FUNCTION));
            // NUMBER_FUNCTION_TYPES has no text, so null comes back.
            Assert.Null(ConvertTypeToString(FunctionType.NUMBER_FUNCTION_TYPES));
        }

        [Fact]
        public void TextConvertsToTypes()
        {
            // A joined string parses into both the mode and the polarity. An unknown string
            // returns false.
            Assert.True(ConvertStringToType("APPI-", out InstrumentIonMode ionMode, out Polarity polarity));
            Assert.Equal(InstrumentIonMode.APPI_MODE, ionMode);
            Assert.Equal(Polarity.NEGATIVE, polarity);
            Assert.True(ConvertStringToType("FAB", out ionMode));
            Assert.Equal(InstrumentIonMode.FAB_MODE, ionMode);
            Assert.True(ConvertStringToType("Positive", out polarity));
            Assert.Equal(Polarity.POSITIVE, polarity);
            Assert.True(ConvertStringToType("MCA", out DataFormat dataFormat));
            Assert.Equal(DataFormat.MCA, dataFormat);
            Assert.True(ConvertStringToType("PEAK_TOP", out SIRModeType sirMode));
            Assert.Equal(SIRModeType.PEAK_TOP, sirMode);
            Assert.True(ConvertStringToType("QUAD_MRM_FUNCTION", out FunctionType functionType));
            Assert.Equal(FunctionType.QUAD_MRM_FUNCTION, functionType);
            Assert.False(ConvertStringToType("XX+", out ionMode, out polarity));
            // Parsing is case-sensitive, so a lower-case es is not accepted.
            Assert.False(ConvertStringToType("es", out ionMode));
        }

        [Fact]
        public void MethodEditorProfileOverridesTheCurrentInstrumentsLimits()
        {
            string profile = Path.GetTempFileName();
            // The two sections are keyed by instrument type number. Only section 22 matches the
            // stored type, so its 100 applies rather than the 50 in section 20.
            File.WriteAllLines(profile, new[] { "[Instrument20]", "CollisionEnergyMax=50", "[Instrument22]", "CollisionEnergyMax=100", "HighMass = 1500" });
            // Stores type 22 for the current user. Disposing removes the value and resets the
            // current instrument.
            using (new StoredValues(null).Set(MSInstrument.METHODEDITOR_INSTRUMENT, MSInstrument.INSTRUMENT_TYPE, 22))
            {
                try
                {
                    // The variable is set before the reset, so the rebuild on the next read sees
                    // the profile.
                    Environment.SetEnvironmentVariable("METHOD_EDITOR_PROFILE", profile);
                    MSGlobals.CurrentInstrument = null;
                    MSInstrumentConfig config = MSGlobals.CurrentInstrument.Config;
                    Assert.Equal(100, config.CollisionEnergy.Max);
                    // The spaces around the equals sign in the HighMass line are tolerated.
                    Assert.Equal(1500.0, config.MassValue.Max);
                    // Keys missing from the profile keep the type's own values, such as a cone
                    // maximum of 200.
                    Assert.Equal(200, config.ConeVoltage.Max);
                    Assert.Equal(0.0030F, config.DwellTime.Min);

                    Environment.SetEnvironmentVariable("METHOD_EDITOR_PROFILE", null);
                    MSGlobals.CurrentInstrument = null;
                    config = MSGlobals.CurrentInstrument.Config;
                    // Without the profile, the type's own collision maximum of 120 and mass
                    // maximum of 2048 return.
                    Assert.Equal(120, config.CollisionEnergy.Max);
                    Assert.Equal(2048.0, config.MassValue.Max);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("METHOD_EDITOR_PROFILE", null);
                    // The temporary file is removed even when an assertion fails.
                    File.Delete(profile);
                }
            }
        }
    }
}
