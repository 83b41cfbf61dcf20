/*
 * Checks how MSGlobals builds the instrument catalogue around a given current instrument. The
 * current instrument comes first, and repeats of its description are skipped. Lookups by
 * description, name and title match whatever the case of the text, and every lookup returns null
 * when nothing matches.
 */
using Xunit;
using static MassSpectrometerClassLibrary.MSDefinitions;

namespace MassSpectrometerClassLibrary.Tests
{
    public class CatalogueTests
    {
        [Fact]
        public void CatalogueListsTheCurrentInstrumentFirstAndSkipsRepeatedDescriptions()
        {
            MSInstrument current = new MSInstrument("CURRENT", "Current", "tq detector", tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE);
            MSGlobals.CurrentInstrument = current;
            // Setting the catalogue to null makes the next read rebuild it around the current
            // instrument that was just set.
            MSGlobals.AvailableInstruments = null;
            try
            {
                MSInstruments catalogue = MSGlobals.AvailableInstruments;
                Assert.Same(current, catalogue.Instruments[0]);
                Assert.Equal(8, catalogue.Instruments.Count);
                // The upper-case text still finds the current instrument, whose description was
                // given in lower case.
                Assert.Same(current, catalogue.FindInstrumentByDescription("TQ DETECTOR"));
                Assert.Same(current, catalogue.FindInstrumentByType(tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE));
                Assert.Equal("Quattro Premier", catalogue.FindInstrumentByName("quattropremier").InstrumentDescription);
                Assert.Equal("SQ Detector", catalogue.FindInstrumentByTitle("TRINITY").InstrumentDescription);
                Assert.Equal(tagINSTRUMENT_METHOD_TYPE.VULCAN_INSTRUMENT_METHOD_TYPE, catalogue.FindInstrumentByDescription("Xevo TQ-S Detector").InstrumentType);
                Assert.Null(catalogue.FindInstrumentByName("NONE"));
                // A type with no catalogue entry gives null rather than throwing.
                Assert.Null(catalogue.FindInstrumentByType(tagINSTRUMENT_METHOD_TYPE.LCT_INSTRUMENT_METHOD_TYPE));
            }
            finally
            {
                // Both globals are static, so they are reset even when an assertion fails.
                // Otherwise later tests would see this instrument.
                MSGlobals.CurrentInstrument = null;
                MSGlobals.AvailableInstruments = null;
            }
        }
    }
}
