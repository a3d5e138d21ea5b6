using System.Windows.Forms;

namespace BMS
{
    /// <summary>
    /// The grid type the views' designers create; it adds nothing to DataGridView.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
    }
}
