/*
 * Holds the process-wide current instrument and the list of available instruments, each created on
 * first read while unset.
 */
using UtilityClassLibrary;

namespace MassSpectrometerClassLibrary
{
    public static class MSGlobals
    {
        #region Instrument Details Members

        private static MSInstrument currentInstrument;
        private static MSInstruments availableInstruments;

        /// <summary>
        /// Assigning null does not leave the property null, because the next read builds a new
        /// MSInstrument(true). The same holds for AvailableInstruments.
        /// </summary>
        public static MSInstrument CurrentInstrument
        {
            get
            {
                if (currentInstrument == null)
                {
                    currentInstrument = new MSInstrument(true);
                }
                return currentInstrument;
            }
            set { currentInstrument = value; }
        }

        public static MSInstruments AvailableInstruments
        {
            get
            {
                if (availableInstruments == null)                    
                {
                    availableInstruments = new MSInstruments();
                }
                return availableInstruments;
            }
            set { availableInstruments = value; }
        }

        #endregion
    }
}
