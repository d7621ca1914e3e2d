/*
 * Builds a dialog of five check boxes, each preset from the matching flag of
 * StructureModel.DocOptions and stacked above a row holding OK and Cancel. The OK handler writes
 * back to the same options object the presets were read from, then the dialog closes with true for
 * whoever showed it. fromFile only changes the title between import and paste.
 */
using Eto.Forms;
using ZenviNia.Structure;

namespace ZenviNia.Utilities
{
    /// <summary>
    /// Asks which parts of an imported model are drawn, as the command-line options of
    /// ShowImportOptions do. OK stores the choices in the document options and returns true;
    /// Cancel returns false and changes nothing.
    /// </summary>
    internal class InterpretOptions : Dialog<bool>
    {
        internal InterpretOptions(bool fromFile)
        {
            Title = fromFile ? "Import options" : "Paste options";
            StructDocOptions options = StructureModel.DocOptions;
            CheckBox nodes = new CheckBox { Text = "Nodes", Checked = options.optDrawNodes };
            CheckBox centreLine = new CheckBox { Text = "CentreLine", Checked = options.optDrawCL };
            CheckBox line3D = new CheckBox { Text = "3DLine", Checked = options.optDrawCLon3dLayer };
            CheckBox elements3D = new CheckBox { Text = "3DElements", Checked = options.optDraw3D };
            CheckBox byLayer = new CheckBox { Text = "Get3DinLayers", Checked = options.optDraw3DbyLayer };
            Button ok = new Button { Text = "OK" };
            Button cancel = new Button { Text = "Cancel" };
            ok.Click += (sender, e) =>
            {
                // Checked is a nullable bool, so comparing it with true turns an unset box into
                // false rather than failing.
                options.optDrawNodes = nodes.Checked == true;
                options.optDrawCL = centreLine.Checked == true;
                options.optDrawCLon3dLayer = line3D.Checked == true;
                options.optDraw3D = elements3D.Checked == true;
                options.optDraw3DbyLayer = byLayer.Checked == true;
                Close(true);
            };
            cancel.Click += (sender, e) => Close(false);
            // Pressing Enter acts as OK, so the choices are stored just as they are on a click.
            DefaultButton = ok;
            // Pressing Escape acts as Cancel, so the dialog closes with false and no option is
            // written.
            AbortButton = cancel;
            Content = new StackLayout
            {
                Padding = 10,
                Spacing = 5,
                Items = { nodes, centreLine, line3D, elements3D, byLayer, new StackLayout { Orientation = Orientation.Horizontal, Spacing = 5, Items = { ok, cancel } } }
            };
        }
    }
}
