/*
 * Base form that gets a window drop shadow by adding a class style to the creation parameters,
 * keeping the base styles.
 */
using System.Windows.Forms;

namespace Installer.UIL
{
    public class ShadowedForm : Form
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams shadow = base.CreateParams;
                shadow.ClassStyle |= 0x00020000; // use the windows shadow
                return shadow;
            }
        }
    }
}
