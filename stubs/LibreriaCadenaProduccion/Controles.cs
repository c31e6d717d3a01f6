// Stands in for the maker's shared library LibreriaCadenaProduccion (not available here):
// its button user controls, a button that shows TextoBoton, swaps the given images (which may
// be null) on mouse enter and leave, and raises eClick when clicked.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LibreriaCadenaProduccion.Controles.Botones
{
    public class ctrlBotonPequenyo : UserControl
    {
        // A small font, so that the text fits the 20-pixel buttons of the forms.
        private readonly Button boton = new Button { Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericSansSerif, 7f) };

        public event EventHandler eClick;

        public ctrlBotonPequenyo()
        {
            Controls.Add(boton);
            boton.Click += (sender, e) => eClick?.Invoke(this, e);
            boton.MouseEnter += (sender, e) => boton.Image = pImagenMouseEnter;
            boton.MouseHover += (sender, e) => boton.Image = pImagenMouseOver;
            boton.MouseLeave += (sender, e) => boton.Image = pImagenMouseLeave;
        }

        public bool EnabledBoton
        {
            get { return boton.Enabled; }
            set { boton.Enabled = value; }
        }

        public string TextoBoton
        {
            get { return boton.Text; }
            set { boton.Text = value; }
        }

        public Image pImagenMouseEnter { get; set; }

        public Image pImagenMouseOver { get; set; }

        private Image imagenMouseLeave;

        public Image pImagenMouseLeave
        {
            get { return imagenMouseLeave; }
            set { imagenMouseLeave = value; boton.Image = value; }
        }
    }

    public class CtrlBotonGrande : ctrlBotonPequenyo
    {
    }
}
