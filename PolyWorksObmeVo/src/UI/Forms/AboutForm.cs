/*
 * Fills the About window from the assembly's product and version attributes and sets the localized
 * window title and button text.
 */
using PolyWorksObmeVo.Resources.Language;
using System.Reflection;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// About window of the add-in: its name and version, read from the assembly.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            Assembly assembly = typeof(AboutForm).Assembly;
            AssemblyProductAttribute product = assembly.GetCustomAttribute<AssemblyProductAttribute>();
            AssemblyInformationalVersionAttribute version = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            Text = language.RL0044;
            btnOk.Text = language.RL0016;
            // Falls back to the assembly name when no product attribute is set, so the label is
            // never left empty.
            lblProduct.Text = product != null ? product.Product : assembly.GetName().Name;
            // Falls back to the numeric assembly version when no informational version is set.
            lblVersion.Text = version != null ? version.InformationalVersion : assembly.GetName().Version.ToString();
        }
    }
}
