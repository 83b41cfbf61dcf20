/*
 * Holds two flags: whether an acquisition-details entry may be exported, and whether it also needs
 * a ratio above zero. IsRuleValid combines them into one check.
 */
namespace MassSpectrometerClassLibrary
{
    public class AcquisitionDetailsExportModeRule
    {
        private bool isExportable=false;

        public bool IsExportable
        {
            get { return isExportable; }
            set { isExportable = value; }
        }
        private bool needsARatio=false;

        public bool NeedsARatio
        {
            get { return needsARatio; }
            set { needsARatio = value; }
        }

        public AcquisitionDetailsExportModeRule() : this(false, false)
        {
        }

        public AcquisitionDetailsExportModeRule(bool isExportable, bool needsARatio)
        {
            Initialise(isExportable, needsARatio);
        }

        private void Initialise(bool isExportable, bool needsARatio)
        {
            this.isExportable = isExportable;
            this.needsARatio = needsARatio;
        }

        /// <summary>
        /// Returns true only when the entry is exportable and, if a ratio is needed, the ratio is
        /// above zero. With a ratio required, 0 gives false and 0.5 gives true; a non-exportable
        /// rule gives false for any ratio.
        /// </summary>
        public bool IsRuleValid(float ratio)
        {
            return (IsExportable && (!NeedsARatio || ratio > 0));
        }
    }
}
