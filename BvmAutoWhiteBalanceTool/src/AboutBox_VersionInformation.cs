/*
 * Builds the About dialog's text: the product name and version on one line, then one line per
 * probe library name from the resources. Each name is followed by the file version of that DLL in
 * the program's folder, or "-" when no such file is there. The label and an OK button go to
 * DialogLayout.arrange, which sets the title, the layout and OK as both accept and cancel button.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Shows the program's version and the versions of the probe libraries found beside it.
    /// </summary>
    public class AboutBox_VersionInformation : Form
    {
        private Label label_Version;
        private Button button_OK;

        public AboutBox_VersionInformation()
        {
            string text = Application.ProductName + "  " + Properties.Resources.VERSION_INFOR_VERSION_INFO + " " + Application.ProductVersion + "\n";
            string[] dll_names = {
                Properties.Resources.VERSION_INFOR_DLL_JETI_CORE, Properties.Resources.VERSION_INFOR_DLL_JETI_RATIO_EX,
                Properties.Resources.VERSION_INFOR_DLL_KLEIN, Properties.Resources.VERSION_INFOR_DLL_SDK2,
                Properties.Resources.VERSION_INFOR_DLL_SDK2Calc, Properties.Resources.VERSION_INFOR_DLL_SDK2Comm,
                Properties.Resources.VERSION_INFOR_DLL_SDK2Net, Properties.Resources.VERSION_INFOR_DLL_SDK2Socket };
            foreach (string name in dll_names)
            {
                // 実行ファイルと同じフォルダにあるDLLのみバージョンを表示
                string path = Path.Combine(Application.StartupPath, name ?? "");
                // A null resource name becomes "", so Path.Combine gives the startup folder
                // itself. File.Exists is false for a folder, so that line shows "-".
                string version = File.Exists(path) ? FileVersionInfo.GetVersionInfo(path).FileVersion : "-";
                // Each library starts a new line; the product line already ends in "\n", which
                // leaves a blank line before the list.
                text += "\n" + name + "  " + version;
            }

            label_Version = new Label { Text = text, AutoSize = true };
            button_OK = new Button { Text = "OK", DialogResult = DialogResult.OK };

            DialogLayout.arrange(this, Properties.Resources.VERSION_INFOR_FORM_TITLE, label_Version, button_OK);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
