/*
 * Checks what an MSInstrument loads from its type: function types, MRM support, allowed ion modes,
 * forbidden mode pairs and configuration limits. The explicit constructor takes a name, title,
 * description and type. The bool constructor gives an instrument with an invalid type whose lists
 * are full and whose limits sit at the extremes of their numeric types.
 */
using System.Collections.Generic;
using Xunit;
using static MassSpectrometerClassLibrary.MSDefinitions;

namespace MassSpectrometerClassLibrary.Tests
{
    public class InstrumentTests
    {
        [Fact]
        public void ExplicitInstrumentLoadsItsTypeDefaults()
        {
            MSInstrument instrument = new MSInstrument("TRINITYTQ", "Trinity TQD", "TQ Detector", tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE);
            Assert.Equal(9, instrument.FunctionTypes.Count);
            Assert.True(instrument.SupportsMRM());
            // The allowed modes are compared in order by database name, so this also fixes the
            // listing order for this type.
            Assert.Equal(new[] { IonModeData.ES_POS, IonModeData.ES_NEG, IonModeData.API_POS, IonModeData.API_NEG, IonModeData.APPI_POS, IonModeData.APPI_NEG },
                instrument.IonModes.AllowedIonModes.ConvertAll(mode => mode.IonModeDBName));
            // A combination fails when it holds both modes of a forbidden pair. ES with API holds
            // no such pair.
            Assert.False(instrument.IonModes.IsValidIonModeCombination(new List<InstrumentIonMode> { InstrumentIonMode.ES_MODE, InstrumentIonMode.APPI_MODE }));
            Assert.True(instrument.IonModes.IsValidIonModeCombination(new List<InstrumentIonMode> { InstrumentIonMode.ES_MODE, InstrumentIonMode.API_MODE }));
            // The float limit is compared with a float literal, so 0.0001F must match the stored
            // float exactly.
            Assert.Equal(0.0001F, instrument.Config.DwellTime.Min);
            Assert.Equal(4000.0, instrument.Config.MassValue.Max);
            Assert.Equal(250, instrument.Config.CollisionEnergy.Max);
            Assert.Equal(-1.0, instrument.Config.InterChannelDelay.Min);
            Assert.Equal(512, instrument.Config.MaximumAllowedFunctions);
        }

        [Fact]
        public void UnidentifiedInstrumentAllowsEverything()
        {
            MSInstrument instrument = new MSInstrument(false);
            Assert.Equal(tagINSTRUMENT_METHOD_TYPE.INVALID_INSTRUMENT_METHOD_TYPE, instrument.InstrumentType);
            // With no type, every function type and ion mode is allowed. The limits are
            // int.MinValue, float.MaxValue and double.MaxValue rather than values from a type.
            Assert.Equal(65, instrument.FunctionTypes.Count);
            Assert.Equal(22, instrument.IonModes.AllowedIonModes.Count);
            // Asking for the sorted list here returns the same list object, not a sorted copy.
            Assert.Same(instrument.IonModes.AllowedIonModes, instrument.IonModes.GetAllowedIonModes(true));
            Assert.Equal(int.MinValue, instrument.Config.ConeVoltage.Min);
            Assert.Equal(float.MaxValue, instrument.Config.DwellTime.Max);
            Assert.Equal(double.MaxValue, instrument.Config.InterChannelDelay.Max);
            Assert.Equal(512, instrument.Config.MaximumAllowedFunctions);
        }

        [Fact]
        public void TypeRulesForFunctionCountsMrmAndLimits()
        {
            MSInstrument single = new MSInstrument("TRINITYSQ", "Trinity", "SQ Detector", tagINSTRUMENT_METHOD_TYPE.TRINITY_SINGLE_INSTRUMENT_METHOD_TYPE);
            // The single-quadrupole type is capped at 32 functions, where the tandem type allows
            // 512.
            Assert.Equal(32, single.Config.MaximumAllowedFunctions);
            Assert.False(single.SupportsMRM());

            MSInstrument autospec = new MSInstrument("AUTOSPEC", "AutoSpec", "AutoSpec", tagINSTRUMENT_METHOD_TYPE.AUTOSPEC_INSTRUMENT_METHOD_TYPE);
            Assert.True(autospec.SupportsMRM());
            // AutoSpec supports MRM but lacks the AutoSpec MRM quad function here. The registry
            // tests show that function appearing when the quad variant is stored under Instrument
            // Config.
            Assert.DoesNotContain(FunctionType.AUTOSPEC_MRM_QUAD_FUNCTION, autospec.FunctionTypes);
            Assert.Empty(autospec.IonModes.InvalidIonModeCombinations);

            MSInstrument spitfire = new MSInstrument("SPITFIRE", "Spitfire", "Xevo TQ MS Detector", tagINSTRUMENT_METHOD_TYPE.SPITFIRE_INSTRUMENT_METHOD_TYPE);
            Assert.Contains(FunctionType.QUAD_MS1_SCANNING_FUNCTION, spitfire.FunctionTypes);
            Assert.DoesNotContain(FunctionType.QUAD_MS2_SCANNING_FUNCTION, spitfire.FunctionTypes);

            MSInstrument lct = new MSInstrument("LCT", "LCT", "LCT", tagINSTRUMENT_METHOD_TYPE.LCT_INSTRUMENT_METHOD_TYPE);
            // The mass maximum stays at the Limits default of 0.0, yet the function cap is still
            // 32.
            Assert.Equal(0.0, lct.Config.MassValue.Max);
            Assert.Equal(32, lct.Config.MaximumAllowedFunctions);
            Assert.Empty(lct.IonModes.AllowedIonModes);
            // With no allowed modes there is nothing to make current, so the current mode is null.
            Assert.Null(lct.IonModes.CurrentIonMode);
        }
    }
}
