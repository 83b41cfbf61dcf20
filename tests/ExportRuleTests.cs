/*
 * Checks the ion export rules and the ion mode ID filter. An IonExportModeConfiguration holds one
 * rule for each collision energy entry, and its mode decides how many of the leading rules accept
 * a ratio. The ratio-ion mode also rejects ratios that are not above zero.
 */
using Xunit;
using static MassSpectrometerClassLibrary.MSDefinitions;

namespace MassSpectrometerClassLibrary.Tests
{
    public class ExportRuleTests
    {
        [Theory]
        [InlineData(IonExportMode.ALL_IONS_MODE, 5)]
        [InlineData(IonExportMode.MAIN_ION_ONLY_MODE, 1)]
        [InlineData(IonExportMode.MAIN_ION_AND_FIRST_TARGET_ION_MODE, 2)]
        [InlineData(IonExportMode.MAIN_ION_AND_RATIO_IONS_MODE, 5)]
        [InlineData((IonExportMode)3, 0)]
        public void EachModeExportsItsLeadingEntries(IonExportMode mode, int exportable)
        {
            IonExportModeConfiguration configuration = new IonExportModeConfiguration(mode);
            // With a ratio of 1.0, entry i is valid only when i is below the mode's count. For the
            // main-ion-and-first-target mode, entries 0 and 1 pass and the rest fail.
            for (int i = 0; i < MAX_COLLISION_ENERGY_ENTRIES; i++)
            {
                Assert.Equal(i < exportable, configuration[i].IsRuleValid(1.0F));
            }
            // Indexing one past the last entry gives null instead of throwing.
            Assert.Null(configuration[MAX_COLLISION_ENERGY_ENTRIES]);
        }

        [Fact]
        public void RatioModeNeedsAStrictlyPositiveRatioEvenForTheMainIon()
        {
            AcquisitionDetailsExportModeRule mainIon = new IonExportModeConfiguration(IonExportMode.MAIN_ION_AND_RATIO_IONS_MODE)[IonExportModeConfiguration.ACQUISITIONDETAILS1];
            Assert.False(mainIon.IsRuleValid(0.0F));
            Assert.False(mainIon.IsRuleValid(-1.0F));
            Assert.False(mainIon.IsRuleValid(float.NaN));
            Assert.True(mainIon.IsRuleValid(0.1F));
            // In all-ions mode a zero ratio is still accepted, so the strictly positive check
            // applies to the ratio mode alone.
            Assert.True(new IonExportModeConfiguration(IonExportMode.ALL_IONS_MODE)[0].IsRuleValid(0.0F));
        }

        [Fact]
        public void AllowedIonModeIdAcceptsOnlyListedModes()
        {
            // AllowedIonModeID takes a plain int, so each enum value is cast first.
            Assert.True(InstrumentClass.AllowedIonModeID((int)InstrumentIonMode.API_MODE));
            Assert.True(InstrumentClass.AllowedIonModeID((int)InstrumentIonMode.FI_MODE));
            Assert.False(InstrumentClass.AllowedIonModeID((int)InstrumentIonMode.ES_MODE));
            Assert.False(InstrumentClass.AllowedIonModeID((int)InstrumentIonMode.APPI_MODE));
        }
    }
}
