using System.Windows.Forms;

namespace correccionDigi
{
    /// <summary>
    /// The pages grid of both screens. A key that their KeyDown handler marked handled is left
    /// alone, as .NET's DataGridView does; Mono's would still move the current row. The grid takes
    /// the focus back after a key and on a click: under Mono it loses the keyboard when a message
    /// box or dialog opened from a key closes, and a click after a button had the focus does not
    /// give it back, so the arrows and the screens' keys stopped reaching it.
    /// </summary>
    public class clsGridDocumentos : DataGridView
    {
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return e.Handled || base.ProcessDataGridViewKey(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Focus();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }
    }
}
