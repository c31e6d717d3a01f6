using System.Windows.Forms;

namespace correccionDigi
{
    /// <summary>
    /// The pages grid of both screens. A key that their KeyDown handler marked handled is left
    /// alone, as .NET's DataGridView does; Mono's would still move the current row.
    /// </summary>
    public class clsGridDocumentos : DataGridView
    {
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return e.Handled || base.ProcessDataGridViewKey(e);
        }
    }
}
