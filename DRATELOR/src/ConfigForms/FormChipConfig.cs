using System.Windows.Forms;
using DRATELOR.Chips;

namespace DRATELOR.ConfigForms
{
    /// <summary>
    /// Base of the chip configuration forms: turns the selections into configuration words and back.
    /// </summary>
    public abstract class FormChipConfig : Form
    {
        /// <summary>
        /// The chip the form configures.
        /// </summary>
        public AbstractChip Chip { get; set; }

        /// <summary>
        /// The configuration words of the current selections.
        /// </summary>
        public abstract uint[] GetConfigWordValues();

        /// <summary>
        /// Shows the selections the configuration words hold.
        /// </summary>
        public abstract void SetConfigWordValues(uint[] configs);
    }
}
