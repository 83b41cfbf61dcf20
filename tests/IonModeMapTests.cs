/*
 * Checks MSIonModeMap using the map of a Quattro T-Wave instrument. It covers keeping the current
 * mode within the allowed list, and lookups by database name or by mode and polarity. It also
 * covers checking mode combinations against forbidden pairs, and ordering the allowed list.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static MassSpectrometerClassLibrary.MSDefinitions;

namespace MassSpectrometerClassLibrary.Tests
{
    public class IonModeMapTests
    {
        /// <summary>
        /// A fresh instrument is built on each call, so changes one test makes to the map never
        /// reach another.
        /// </summary>
        private static MSIonModeMap QuadIonModes()
        {
            return new MSInstrument("QUATTROPREMIER", "Quattro Premier", "Quattro Premier", tagINSTRUMENT_METHOD_TYPE.QUATTRO_T_WAVE_INSTRUMENT_METHOD_TYPE).IonModes;
        }

        [Fact]
        public void InstrumentMapKeepsTheCurrentModeAmongTheAllowedOnes()
        {
            MSIonModeMap ionModes = QuadIonModes();
            Assert.Same(MSIonModeMap.ES_MODE_POSITIVE, ionModes.CurrentIonMode);
            ionModes.CurrentIonMode = MSIonModeMap.API_MODE_NEGATIVE;
            Assert.Same(MSIonModeMap.API_MODE_NEGATIVE, ionModes.CurrentIonMode);
            // Setting a mode outside the allowed list throws, and the next line shows the current
            // mode is left as it was.
            Assert.Throws<Exception>(() => ionModes.CurrentIonMode = MSIonModeMap.EI_MODE_POSITIVE);
            Assert.Same(MSIonModeMap.API_MODE_NEGATIVE, ionModes.CurrentIonMode);
            // A forbidden pair that uses a mode this instrument does not allow is refused. The
            // list keeps its single existing pair.
            Assert.Throws<Exception>(() => ionModes.AddInvalidIonModeCombination(new List<InstrumentIonMode> { InstrumentIonMode.ES_MODE, InstrumentIonMode.EI_MODE }));
            Assert.Single(ionModes.InvalidIonModeCombinations);
        }

        [Fact]
        public void LookupsSearchTheAllowedModesOrAll()
        {
            MSIonModeMap ionModes = QuadIonModes();
            // With false, only the allowed modes are searched. EI+ is not among them, and the name
            // match is case-sensitive, so es+ misses as well.
            Assert.Same(MSIonModeMap.APPI_MODE_NEGATIVE, ionModes.FindIonModeData("APPI-", false));
            Assert.Null(ionModes.FindIonModeData("EI+", false));
            Assert.Null(ionModes.FindIonModeData("es+", false));
            // With true, all known modes are searched, so EI+ is found.
            Assert.Same(MSIonModeMap.EI_MODE_POSITIVE, ionModes.FindIonModeData("EI+", true));
            Assert.Equal(InstrumentIonMode.API_MODE, ionModes.FindIonMode("API+"));
            // The lookup that returns the mode enum gives NULL_MODE, not null, when the name is
            // not allowed.
            Assert.Equal(InstrumentIonMode.NULL_MODE, ionModes.FindIonMode("EI+"));
            // Given only a mode, the lookup returns its positive variant.
            Assert.Same(MSIonModeMap.APPI_MODE_POSITIVE, ionModes.FindIonMode(InstrumentIonMode.APPI_MODE));
            Assert.Null(ionModes.FindIonMode(InstrumentIonMode.EI_MODE, Polarity.POSITIVE, false));
            Assert.Same(MSIonModeMap.EI_MODE_NEGATIVE, ionModes.FindIonMode(InstrumentIonMode.EI_MODE, Polarity.NEGATIVE, true));
            Assert.True(ionModes.Contains(InstrumentIonMode.ES_MODE, Polarity.NEGATIVE));
            Assert.False(ionModes.Contains(InstrumentIonMode.CI_MODE, Polarity.NEGATIVE));
        }

        [Fact]
        public void CombinationIsInvalidWhenTwoModesOfARuleMeet()
        {
            MSIonModeMap ionModes = QuadIonModes();
            Assert.True(ionModes.IsValidIonModeCombination(new List<InstrumentIonMode> { InstrumentIonMode.APPI_MODE }));
            // Three modes fail because two of them form a forbidden pair; the extra mode does not
            // change that.
            Assert.False(ionModes.IsValidIonModeCombination(new List<InstrumentIonMode> { InstrumentIonMode.ES_MODE, InstrumentIonMode.APPI_MODE, InstrumentIonMode.EI_MODE }));
            // A map built with the parameterless constructor has no forbidden pairs, so every
            // combination passes.
            Assert.True(new MSIonModeMap().IsValidIonModeCombination(new List<InstrumentIonMode> { InstrumentIonMode.ES_MODE, InstrumentIonMode.APPI_MODE }));
        }

        [Fact]
        public void SortedModesFollowTheInstrumentOrderAndMustBeComplete()
        {
            MSIonModeMap ionModes = QuadIonModes();
            // The list is replaced by a shuffled one that also adds EI+, which this instrument
            // does not list.
            ionModes.AllowedIonModes = new List<IonModeData> { MSIonModeMap.API_MODE_POSITIVE, MSIonModeMap.ES_MODE_NEGATIVE, MSIonModeMap.ES_MODE_POSITIVE,
                MSIonModeMap.API_MODE_NEGATIVE, MSIonModeMap.APPI_MODE_POSITIVE, MSIonModeMap.APPI_MODE_NEGATIVE, MSIonModeMap.EI_MODE_POSITIVE };
            // Sorting restores the instrument's own order, ES then API then APPI with positive
            // before negative, and places the extra EI+ last.
            Assert.Equal(new[] { "ES+", "ES-", "API+", "API-", "APPI+", "APPI-", "EI+" },
                ionModes.GetAllowedIonModes(true).ConvertAll(mode => mode.IonModeDBName));
            // Without sorting, the stored order comes back, starting with API+.
            Assert.Equal("API+", ionModes.GetAllowedIonModes(false)[0].IonModeDBName);

            ionModes.AllowedIonModes.Remove(MSIonModeMap.APPI_MODE_NEGATIVE);
            ionModes.AllowedIonModes.Remove(MSIonModeMap.ES_MODE_POSITIVE);
            // Removing two of the instrument's own modes makes the sorted request throw.
            Exception error = Assert.Throws<Exception>(() => ionModes.GetAllowedIonModes(true));
            // The message names the missing modes by database name in the instrument's order, not
            // in the order they were removed.
            Assert.Contains("IonModes[ES+,APPI-]", error.Message);
        }
    }
}
