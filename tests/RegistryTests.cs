/*
 * Checks how an MSInstrument is built from values under HKEY_CURRENT_USER. Name, title and console
 * command come from top-level values, and the description comes from that command. The type is
 * read from the INSTRUMENT_TYPE value below METHODEDITOR_INSTRUMENT, where an Instrument Config
 * value picks a variant of the function list. StoredValues writes values for one test, then
 * deletes them and resets the shared instrument on Dispose.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Xunit;
using static MassSpectrometerClassLibrary.MSDefinitions;

namespace MassSpectrometerClassLibrary.Tests
{
    /// <summary>
    /// Writes values under HKEY_CURRENT_USER, below a home path, and removes them on Dispose.
    /// </summary>
    internal sealed class StoredValues : IDisposable
    {
        /// <summary>
        /// The prefix is joined to each sub-path as plain text, so it needs its own trailing
        /// backslash. A null prefix adds nothing.
        /// </summary>
        private readonly string home;
        /// <summary>
        /// Each entry is a sub-path and value name pair, kept so that Dispose deletes exactly what
        /// was written.
        /// </summary>
        private readonly List<string[]> written = new List<string[]>();

        public StoredValues(string home)
        {
            this.home = home;
        }

        /// <summary>
        /// Returns this, so several values can be written in one chained expression.
        /// </summary>
        public StoredValues Set(string subPath, string name, object value)
        {
            // CreateSubKey opens the key for writing, creating it first if it is missing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(home + subPath))
            {
                key.SetValue(name, value);
            }
            written.Add(new[] { subPath, name });
            return this;
        }

        public void Dispose()
        {
            foreach (string[] value in written)
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(home + value[0], true))
                {
                    // Passing false means no throw when the value is already gone. This matters
                    // when Set wrote the same name twice and it is listed twice.
                    key.DeleteValue(value[1], false);
                }
            }
            // The shared instrument is reset so that no test keeps one built from the values just
            // removed.
            MSGlobals.CurrentInstrument = null;
        }
    }

    public class RegistryTests
    {
        [Fact]
        public void CurrentInstrumentIsReadFromTheRegistryUntilReset()
        {
            using (StoredValues stored = new StoredValues(null)
                .Set("", MSInstrument.INSTRUMENT_NAME, "TRINITYTQ")
                .Set("", MSInstrument.INSTRUMENT_TITLE, "Trinity TQD")
                .Set("", MSInstrument.CONSOLE_EXE, "console.exe InitialForm=\"TQ Detector\"")
                .Set(MSInstrument.METHODEDITOR_INSTRUMENT, MSInstrument.INSTRUMENT_TYPE, 20))
            {
                MSGlobals.CurrentInstrument = null;
                MSInstrument current = MSGlobals.CurrentInstrument;
                Assert.Equal("TRINITYTQ", current.InstrumentName);
                Assert.Equal("Trinity TQD", current.InstrumentTitle);
                Assert.Equal("TQ Detector", current.InstrumentDescription);
                Assert.Equal(tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE, current.InstrumentType);
                Assert.Equal(9, current.FunctionTypes.Count);
                Assert.Equal(6, current.IonModes.AllowedIonModes.Count);
                Assert.Equal(512, current.Config.MaximumAllowedFunctions);

                // Changing the registry alone leaves the built instrument in place. Only the reset
                // to null makes the next read see OTHER.
                stored.Set("", MSInstrument.INSTRUMENT_NAME, "OTHER");
                Assert.Same(current, MSGlobals.CurrentInstrument);
                MSGlobals.CurrentInstrument = null;
                Assert.Equal("OTHER", MSGlobals.CurrentInstrument.InstrumentName);
            }
        }

        [Fact]
        public void MissingOrUnreadableValuesLeaveAnUnknownInstrument()
        {
            // With none of these values written, the current instrument reads as Unknown with an
            // invalid type.
            MSGlobals.CurrentInstrument = null;
            MSInstrument unknown = MSGlobals.CurrentInstrument;
            Assert.Equal("Unknown", unknown.InstrumentName);
            Assert.Equal("Unknown", unknown.InstrumentDescription);
            Assert.Equal(tagINSTRUMENT_METHOD_TYPE.INVALID_INSTRUMENT_METHOD_TYPE, unknown.InstrumentType);

            using (new StoredValues(null)
                .Set("", MSInstrument.INSTRUMENT_TITLE, "Trinity")
                .Set("", MSInstrument.CONSOLE_EXE, "console.exe")
                .Set(MSInstrument.METHODEDITOR_INSTRUMENT, MSInstrument.INSTRUMENT_TYPE, "SQ"))
            {
                MSGlobals.CurrentInstrument = null;
                MSInstrument unreadable = MSGlobals.CurrentInstrument;
                // Without an InitialForm argument, the description falls back to the title.
                Assert.Equal("Trinity", unreadable.InstrumentDescription);
                Assert.Equal(tagINSTRUMENT_METHOD_TYPE.INVALID_INSTRUMENT_METHOD_TYPE, unreadable.InstrumentType);
                // The invalid type brings the full set of 65 function types, as for an
                // unidentified instrument.
                Assert.Equal(65, unreadable.FunctionTypes.Count);
            }
        }

        [Fact]
        public void InstrumentFromAHomePathLoadsItsTypeData()
        {
            // The path ends in a backslash because it is joined to sub-paths as plain text.
            const string home = @"Software\Micromass.Tests\";
            using (new StoredValues(home)
                .Set("", MSInstrument.INSTRUMENT_NAME, "TRINITYTQ")
                .Set(MSInstrument.METHODEDITOR_INSTRUMENT, MSInstrument.INSTRUMENT_TYPE, 20))
            {
                // This constructor reads every value below the given home path rather than
                // directly under the current user's key.
                MSInstrument instrument = new MSInstrument(home);
                Assert.Equal("TRINITYTQ", instrument.InstrumentName);
                Assert.Equal(tagINSTRUMENT_METHOD_TYPE.TRINITY_TANDEM_INSTRUMENT_METHOD_TYPE, instrument.InstrumentType);
                Assert.True(instrument.SupportsMRM());
                Assert.Equal(6, instrument.IonModes.AllowedIonModes.Count);
                Assert.Equal(250, instrument.Config.CollisionEnergy.Max);
            }
            // Deletes the test key tree after Dispose has removed its values. Passing false avoids
            // an error if the tree is already gone.
            Registry.CurrentUser.DeleteSubKeyTree(home, false);
        }

        /// <summary>
        /// Each case pairs an instrument type with a stored variant, the function count that
        /// variant should yield, and one function it should bring.
        /// </summary>
        [Theory]
        [InlineData(tagINSTRUMENT_METHOD_TYPE.AUTOSPEC_INSTRUMENT_METHOD_TYPE, EpcasInstrumentType.EPCAS_AUTOSPEC_QUAD_INSTRUMENT, 10, FunctionType.AUTOSPEC_MRM_QUAD_FUNCTION)]
        [InlineData(tagINSTRUMENT_METHOD_TYPE.QTOF3_INSTRUMENT_METHOD_TYPE, EpcasInstrumentType.EPCAS_QTOF3_MALDI_INSTRUMENT, 3, FunctionType.MALDI_SURVEY_FUNCTION)]
        [InlineData(tagINSTRUMENT_METHOD_TYPE.QTOF3_INSTRUMENT_METHOD_TYPE, EpcasInstrumentType.EPCAS_QTOF3_MALDI_ESI_INSTRUMENT, 7, FunctionType.QUAD_SURVEY_FUNCTION)]
        [InlineData(tagINSTRUMENT_METHOD_TYPE.QTOF3_INSTRUMENT_METHOD_TYPE, EpcasInstrumentType.EPCAS_GENERIC_INSTRUMENT, 4, FunctionType.TOF_PARENT_FUNCTION)]
        [InlineData(tagINSTRUMENT_METHOD_TYPE.QTOFX_INSTRUMENT_METHOD_TYPE, EpcasInstrumentType.EPCAS2_QTOF_PREMIER_MALDI_INSTRUMENT, 9, FunctionType.MALDI_TOF_MS_FUNCTION)]
        [InlineData(tagINSTRUMENT_METHOD_TYPE.QTOFX_INSTRUMENT_METHOD_TYPE, EpcasInstrumentType.EPCAS2_QTOF_PREMIER_INSTRUMENT, 6, FunctionType.PID_NEUTRAL_FUNCTION)]
        public void InstrumentConfigPicksTheVariantFunctions(tagINSTRUMENT_METHOD_TYPE type, EpcasInstrumentType variant, int count, FunctionType function)
        {
            // The variant is stored as an int below the method editor key, and it is read even
            // though the type is passed to the constructor directly.
            using (new StoredValues(null).Set(MSInstrument.METHODEDITOR_INSTRUMENT, "Instrument Config", (int)variant))
            {
                MSInstrument instrument = new MSInstrument("VARIANT", "Variant", "Variant", type);
                Assert.Equal(count, instrument.FunctionTypes.Count);
                Assert.Contains(function, instrument.FunctionTypes);
            }
        }
    }
}
